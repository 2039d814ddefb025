/*
 * Each physics step, lays skid marks under one wheel while the car drifts fast and moves the wheel
 * graphic to where its suspension would put it. The Skidmarks object is found once in Start, and
 * each AddSkidMark call gets back the previous mark's index so consecutive marks join into one
 * strip.
 */
using UnityEngine;

public class skidmarksetup : MonoBehaviour {

	/// <summary>
	/// -1 means there is no previous mark, so the next mark starts a new strip.
	/// </summary>
	public int skidmarkvalue = -1;
    public LayerMask _layermask = -1;
    public float suspensionTravel = 0.2f;
    public float radius = 0.34f;
    private Skidmarks skidmark;
	private float skidmarkTime ;

    public WheelCollider wc;
    public Transform objwheel;
    private float _time;
    private float colorLevel;
    private Vector3 newpos;

    private class wheel
    {
        public Transform wheelgraphic;//车轮对象
        public Vector3 wheelVelo = Vector3.zero;//车轮移动速度向量
        public Vector3 groudspeed = Vector3.zero;//车轮地面速度向量
        public int skidlastmarsk = -1;
    }

    public float snapConstant;
	// Use this for initialization
	void Start () {
        if (FindObjectOfType<Skidmarks>())
        {
            skidmark = FindObjectOfType<Skidmarks>();
        }
        else
        {
            Debug.Log(" Not find skidmarks");
        }
		skidmarkTime = 0f;
	}

	void FixedUpdate () {
        //  改为射线，速度问题
        SetSkidmark(transform.position, transform.up);
        SetSuspension();
    }
    void SetSkidmark(Vector3 pos, Vector3 up)
    {
        RaycastHit hit;

        bool HasTarget = Physics.Raycast(pos, -up, out hit, suspensionTravel + radius);
        WheelHit wheenHit;
        wc.GetGroundHit(out wheenHit);

        // Marks need ground within suspensionTravel + radius, a Skidmarks object, root rigidbody
        // speed of at least 20 and the static PowerEngine.isDrifting flag.
        if (HasTarget && skidmark && transform.root.rigidbody.velocity.magnitude >= 20f && PowerEngine.isDrifting)
        {
            _time += Time.deltaTime;
            // Darkness ramps over 2 seconds of continuous drifting, e.g. after 1 second t is 0.5
            // and colorLevel is 0.35; Lerp clamps it at 0.6 after that.
            colorLevel = Mathf.Lerp(0.1f, 0.6f, (_time / 2));
            skidmarkvalue = skidmark.AddSkidMark(hit.point + transform.root.rigidbody.velocity * snapConstant, hit.normal,colorLevel,skidmarkvalue);
        }
        else
        {
            // Breaking any condition resets the ramp and ends the strip.
            _time = 0;
            skidmarkvalue = -1;
        }
    }

    void SetSuspension()
    {
        RaycastHit hit;
        // With ground in reach the wheel centre sits one radius above the hit point; otherwise it
        // hangs at full suspension extension.
        if (Physics.Raycast(wc.transform.position, -wc.transform.up, out hit, (wc.suspensionDistance + wc.radius), _layermask))
        {
            newpos = hit.point + (wc.transform.up * wc.radius);
        }
        else
        {
            newpos = wc.transform.position - (wc.transform.up * wc.suspensionDistance);
        }
        objwheel.transform.position = newpos;
    }
}
