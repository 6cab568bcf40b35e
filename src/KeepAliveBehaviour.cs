using UnityEngine;

/// <summary>
/// Adds the necessary scripts to allow apps to utilise the 'keep screen active' and
/// 'adjust screen orientation' settings in the Vuforia Configuration file
/// </summary>
[RequireComponent(typeof(QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
}
