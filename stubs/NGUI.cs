// Stand-in for the NGUI widgets, not the real thing: only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color;
	public Color effectColor;
}

/// <summary>
/// A toggle of a group: turning one on turns the others of its group off.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public Action onChange;
	bool state;

	public bool value
	{
		get { return state; }
		set
		{
			if (state == value)
			{
				return;
			}
			if (value)
			{
				foreach (UIToggle other in list.FindAll(t => t != this && t.group == group))
				{
					other.value = false;
				}
			}
			state = value;
			UIToggle previous = current;
			current = this;
			onChange?.Invoke();
			current = previous;
		}
	}

	void OnEnable()
	{
		list.Add(this);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public string clip;

	public AudioSource Play()
	{
		AudioSource source = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		return source;
	}
}

/// <summary>
/// Moves its object to the position of to, then fires onFinished.
/// </summary>
public class TweenTransform : MonoBehaviour
{
	public Transform from;
	public Transform to;
	public Action onFinished;

	public void Play()
	{
		transform.localPosition = to.localPosition;
		onFinished?.Invoke();
	}
}
