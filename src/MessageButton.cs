/*
 * Keeps this object at BottomTransform's local position while it rests at the bottom. Each time a
 * tween finishes, it swaps the TweenTransform's from and to, so the next play moves the other way
 * between BottomTransform and CenterTransform.
 */
using UnityEngine;

public class MessageButton : MonoBehaviour 
{
    public TweenTransform TweenTransform;
    public Transform BottomTransform;
    public Transform CenterTransform;
    
    private Vector3 savedBottomTransformPosition;
    private bool isInCenter;
    
    // Use this for initialization
    void Start () 
    {
        savedBottomTransformPosition = BottomTransform.localPosition;
        transform.localPosition = savedBottomTransformPosition;  
    }
    
    // Update is called once per frame
    void Update () 
    {
        // isInCenter stops this follow while the button sits at the center, so moving
        // BottomTransform then does not pull the button down.
        if(BottomTransform.localPosition != savedBottomTransformPosition && !isInCenter)
        {
            savedBottomTransformPosition = BottomTransform.localPosition;
            transform.localPosition = savedBottomTransformPosition;  
        }
    }
    
	public void OnTweenFinish()
	{
		// A from of BottomTransform means the finished tween ended at the center.
		if(TweenTransform.from == BottomTransform)
		{
		    TweenTransform.from = CenterTransform;
			TweenTransform.to = BottomTransform;
			isInCenter = true;
		}
		else
		{
		    TweenTransform.from = BottomTransform;
		    TweenTransform.to = CenterTransform;
		    isInCenter = false;
		}
	}
}
