/*
 * Requires a Camera and assigns a new AndroidUnityPlayer when constructed.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{
    private QCARBehaviour()
    {
        mAndroidUnityPlayer = new AndroidUnityPlayer();
    }
}
