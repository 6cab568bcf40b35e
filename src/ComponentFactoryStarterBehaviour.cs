/*
 * On Awake, sets the shared BehaviourComponentFactory instance to a new
 * VuforiaBehaviourComponentFactory.
 */
using UnityEngine;

public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    #region UNITY_MONOBEHAVIOUR_METHODS
    
    private void Awake()
    {
        BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS
}
