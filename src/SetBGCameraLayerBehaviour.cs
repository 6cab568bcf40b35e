/*
 * Concrete SetBGCameraLayerAbstractBehaviour that adds no members and requires a Camera.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SetBGCameraLayerBehaviour : SetBGCameraLayerAbstractBehaviour
{
}
