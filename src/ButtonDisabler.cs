using UnityEngine;

public class ButtonDisabler : MonoBehaviour
{
	public UILabel Label;
	public Color EnableLabelColor;
	public Color EnableLabelEffectColor;
	public Color DisableLabelColor;
	public Color DisableLabelEffectColor;
	
	public bool Enable {
		get {
			// This is true only when the collider and both label colours are in the enabled state;
			// any mixed state reads as disabled.
			return collider.enabled && Label.color == EnableLabelColor && Label.effectColor == EnableLabelEffectColor;
		}
		set {
			// Skips the writes when the state is already reached: fully enabled, or fully disabled.
			if(value ? Enable : !collider.enabled && Label.color == DisableLabelColor && Label.effectColor == DisableLabelEffectColor)
			{
				return;
			}
			// With the collider disabled, the button stops receiving input.
			collider.enabled = value;
			if(value)
			{
				Label.color = EnableLabelColor;
				Label.effectColor = EnableLabelEffectColor;
			}
			else
			{
				Label.color = DisableLabelColor;
				Label.effectColor = DisableLabelEffectColor;
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
