/*
 * Turns Vuforia tracking-state changes on the trackable attached to this GameObject into two
 * public callbacks. Detected, tracked and extended-tracked states fire OnTrackingFound, and every
 * other state fires OnTrackingLost.
 */
using UnityEngine;
using Vuforia;
using System;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class SubscriebableEventHandler : MonoBehaviour,
                                ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
 
    private TrackableBehaviour mTrackableBehaviour;
 
    #endregion //PRIVATE_MEMBER_VARIABLES

    /// <summary>
    /// The empty delegates let the handler be invoked with no subscribers without a null check.
    /// </summary>
    public Action<TrackableBehaviour> OnTrackingFound = delegate(TrackableBehaviour tb) {};
    public Action<TrackableBehaviour> OnTrackingLost = delegate(TrackableBehaviour tb) {};
    // Use this for initialization
	void Start () 
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // With no TrackableBehaviour on the same GameObject, the handler is never registered and
        // neither callback fires.
        if (mTrackableBehaviour) 
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
	}

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // The callback fires on every change, so moving from TRACKED to EXTENDED_TRACKED raises
        // OnTrackingFound again.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound(mTrackableBehaviour);
        }
        else
        {
            OnTrackingLost(mTrackableBehaviour);
        }
    }
}
