// Stand-in for the Vuforia AR SDK, not the real thing: only the members that src/ calls. Its types
// are in the global namespace, as the scripts use them; the host (the example) sets the status of a
// trackable as the camera would.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	// A namespace is known to other assemblies only through a type in it.
	internal static class Namespace
	{
	}
}

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public abstract class TrackableBehaviour : MonoBehaviour
{
	public enum Status
	{
		UNKNOWN,
		NOT_FOUND,
		DETECTED,
		TRACKED,
		EXTENDED_TRACKED,
	}

	readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
	Status status;

	public string TrackableName { get; set; }

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
	}

	/// <summary>
	/// Tells each registered handler the previous and the new status.
	/// </summary>
	public void ChangeStatus(Status newStatus)
	{
		Status previousStatus = status;
		status = newStatus;
		foreach (ITrackableEventHandler handler in handlers)
		{
			handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}
}

public static class QCARRuntimeUtilities
{
	/// <summary>
	/// The AR runtime runs only on the device.
	/// </summary>
	public static bool IsQCAREnabled()
	{
		return Application.platform == RuntimePlatform.Android;
	}
}

public class BehaviourComponentFactory
{
	public static BehaviourComponentFactory Instance { get; set; }
}

public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory
{
}

public class AndroidUnityPlayer
{
}

public abstract class QCARAbstractBehaviour : MonoBehaviour
{
	protected AndroidUnityPlayer mAndroidUnityPlayer;
}

public abstract class MaskOutAbstractBehaviour : MonoBehaviour
{
	public Material maskMaterial;
}

public class WireframeBehaviour : MonoBehaviour
{
}

public abstract class MarkerAbstractBehaviour : TrackableBehaviour
{
}

public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour
{
}

public abstract class PropAbstractBehaviour : TrackableBehaviour
{
}

public abstract class SurfaceAbstractBehaviour : TrackableBehaviour
{
}

public abstract class WordAbstractBehaviour : TrackableBehaviour
{
}

public abstract class BGRenderingAbstractBehaviour : MonoBehaviour
{
}

public abstract class KeepAliveAbstractBehaviour : MonoBehaviour
{
}

public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour
{
}

public abstract class SmartTerrainAbstractBehaviour : MonoBehaviour
{
}

public abstract class TextRecoAbstractBehaviour : MonoBehaviour
{
}

public abstract class TurnOffAbstractBehaviour : MonoBehaviour
{
}

public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour
{
}

public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
{
}

public abstract class WebCamAbstractBehaviour : MonoBehaviour
{
}
