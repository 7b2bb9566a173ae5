// Stand-ins for the parts of the RCC vehicle package (a third-party Unity package that no registry serves) that
// the game uses and does not hold: called members only, written from their callers.
using UnityEngine;

/// <summary>The vehicle writes these for the dashboard; its controller is not here, so the start's commands do.</summary>
public class RCCDashboardInputs : MonoBehaviour
{
	public float RPM;
	public float KMH;
	public int Gear;
}

public class RCCWheelCamera : MonoBehaviour { }

public class RCCTruckTrailer : MonoBehaviour { }

public class RCCCamManager : MonoBehaviour
{
	public RCCWheelCamera wheelCamera;
	bool wheelView;

	/// <summary>Switches between the chase view and the wheel camera, when one is set.</summary>
	public void ChangeCamera () {
		wheelView = !wheelView && wheelCamera;
		if (wheelCamera)
			wheelCamera.enabled = wheelView;
		Debug.Log ("RCCCamManager: " + (wheelView ? "wheel camera" : "chase camera"));
	}
}
