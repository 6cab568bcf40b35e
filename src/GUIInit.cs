/*
 * Plays the target object's animation clips in turn on each GUIManager next click, while previous
 * clicks only log a warning.
 */
using UnityEngine;

public class GUIInit : MonoBehaviour 
{
    public GameObject TargetGameObject;
    private int currentAnimation = 1;

    void Awake()
    {
        GUIManager guiManager = GUIManager.Instance;
        guiManager.onNextClick += ClickOnNext;
        guiManager.onPreviousClick += ClickOnPrevious;
    }

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	private void ClickOnNext()
	{
		currentAnimation++;
		// Clips are played by name "1", "2" and so on, and the count wraps to 1. With 3 clips,
		// clicks play 2, 3, 1.
		if (currentAnimation > TargetGameObject.animation.GetClipCount()){
			currentAnimation = 1;
		}
		TargetGameObject.animation.Play(currentAnimation.ToString());
	}
	
	private void ClickOnPrevious()
	{
		Debug.LogWarning("ClickOnPrevious");
	}
}
