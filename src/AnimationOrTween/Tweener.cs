namespace AnimationOrTween
{
	/// <summary>
	/// Possible values for how your tween group can be configured.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// Which way to play an animation.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signs, so a direction can be used as a multiplier and Toggle (0) means
		/// flip the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do to the target object if animator is disabled and we need to play something on it.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do to the target object after we play something on it.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These signs match Direction, so an object is disabled only after a play in that same
		/// direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
