/*
 * On Awake, when QCARRuntimeUtilities reports QCAR enabled, destroys this object's MeshRenderer
 * and MeshFilter so its mesh is no longer drawn.
 */
using UnityEngine;

public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    #region UNITY_MONOBEHAVIOUR_METHODS

    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer rendererComponent = GetComponent<MeshRenderer>();
            Destroy(rendererComponent);
            
            MeshFilter filterComponent = GetComponent<MeshFilter>();
            Destroy(filterComponent);
        }
    }

    #endregion //UNITY_MONOBEHAVIOUR_METHODS
}
