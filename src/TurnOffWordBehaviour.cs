/*
 * On Awake, when QCARRuntimeUtilities reports QCAR enabled, destroys this object's MeshRenderer.
 * If a child named "Text" is found, its whole game object is destroyed as well.
 */
using UnityEngine;

public class TurnOffWordBehaviour : MonoBehaviour
{
    #region UNITY_MONOBEHAVIOUR_METHODS
    
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            // This gets rid of the 3D Text Mesh representation
            MeshRenderer rendererComponent = GetComponent<MeshRenderer>();
            Destroy(rendererComponent);
            
            Transform child = transform.FindChild("Text");
            
            if (child != null)
                Destroy(child.gameObject);
        }
    }

    #endregion //UNITY_MONOBEHAVIOUR_METHODS
}
