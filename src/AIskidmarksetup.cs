/*
 * Seats one wheel graphic and lays its skidmarks. Update casts down from the WheelCollider to
 * position the graphic. FixedUpdate casts from this transform and adds marks through the Skidmarks
 * found in Start while grounded, moving fast and AI_power.isMarking is set.
 */
using UnityEngine;

public class AIskidmarksetup : MonoBehaviour
{
	
	class wheel
	{
		public Transform wheelgraphic;
		public Vector3 wheelVelo = Vector3.zero;
		public Vector3 groudspeed = Vector3.zero;
		public int skidlastmarsk = -1;
	}
	private Skidmarks skidmark;

	public WheelCollider wc;

	public Transform objwheel;

	private float _time = 0;

	private Vector3 newpos;

	public float suspensionTravel = .2f;
	public float radius = 0.34f;
	public int skidmarkvalue = -1;
	
	public LayerMask _layermask = -1;

	private float colorLevel = 0.1f;
	// Use this for initialization
	void Start ()
	{
		if (FindObjectOfType<Skidmarks> ()) {
			skidmark = FindObjectOfType<Skidmarks> ();
		} else {
			Debug.Log (" Not find skidmarks");
		}
	}
	
	void FixedUpdate ()
	{
		Vector3 wheelPos = transform.position;
		Vector3 down = transform.up;


		RaycastHit hit = new RaycastHit ();
		WheelHit wheelhit;

		bool grounded = Physics.Raycast (wheelPos, -down, out hit, (suspensionTravel + radius));

		wc.GetGroundHit (out wheelhit);

		#region skidmark
		
		if (grounded && skidmark && transform.root.rigidbody.velocity.magnitude >= 30f && AI_power.isMarking) {
			
			_time += Time.deltaTime;
			
			// Darkens the mark over two seconds of continuous skidding: after 1 s Lerp(0.1, 0.3,
			// 0.5) gives 0.2, and from 2 s on it stays at 0.3.
			colorLevel = Mathf.Lerp (0.1f, 0.3f, _time / 2f);
			
			// The contact point is pushed ahead by 0.03 s of velocity (0.9 units at 30), and the
			// returned value is passed back on the next step.
			skidmarkvalue = skidmark.AddSkidMark (hit.point + transform.root.rigidbody.velocity * 0.03f, hit.normal, colorLevel, skidmarkvalue);
		} else {
			_time = 0;
			// The next AddSkidMark call then starts from -1 again, not from the last returned
			// value.
			skidmarkvalue = -1;
		}
		
		#endregion
		
	}
	void Update ()
	{
		SetSuspension ();
	}
	/// <summary>
	/// Sets the suspension.
	/// </summary>
	void SetSuspension ()
	{
		RaycastHit raycasthit;
		// The ray reaches suspensionDistance plus radius, so the graphic sits one radius above the
		// hit, or at full extension when nothing is hit.
		if (Physics.Raycast (wc.transform.position, -wc.transform.up, out raycasthit, (wc.suspensionDistance + wc.radius), _layermask)) {
			newpos = raycasthit.point + (wc.transform.up * wc.radius);
		} else {
			newpos = wc.transform.position - (wc.transform.up * wc.suspensionDistance);
		}		
		objwheel.transform.position = newpos;
	}
}
