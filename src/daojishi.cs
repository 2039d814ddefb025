/*
 * Runs a start sequence on a camera mask. Over the first Animatiortime seconds the mask fades out.
 * After that, the four index objects are shown in turn for two seconds each, and the mask's
 * TweenAlpha restarts as each one appears. Start finds the mask by the cameramask tag, sets its
 * BoxCollider size and hides all four objects. The collider shrinks to zero when the last object
 * appears, and once 20 seconds have passed the root of the last object's hierarchy is destroyed.
 */
using UnityEngine;

public class daojishi : MonoBehaviour {
	private float _daojishi;
	public UISprite _mask;
	public AnimationCurve ac;
	private float _time = 9f;
	public TweenAlpha twalpha;

	public GameObject[] index = new GameObject[4];
	public float Animatiortime = 5f;
	// Use this for initialization
	void Start () 
	{
		_mask = GameObject.FindGameObjectWithTag ("cameramask").GetComponent<UISprite> ();
		twalpha = GameObject.FindGameObjectWithTag ("cameramask").GetComponent<TweenAlpha> ();
		_mask.GetComponent<BoxCollider> ().size = new Vector3(44.71f,44.42f,1f);
		for(int i =0;i<index.Length;i++)
		{
			index[i].SetActive(false);
		}
	}



	void FixedUpdate () {
	
		 // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
		 _daojishi+=Time.deltaTime;

		if (_daojishi >= 0 && _daojishi < Animatiortime) 
		{
            // For example, at t = 1 the call is SmoothStep(1, 0.1, 0.5), which gives alpha 0.55.
            // The alpha reaches 0.1 at t = 2 and stays there until Animatiortime, because the
            // third argument is clamped.
            _mask.alpha = Mathf.SmoothStep(1f, 0.1f, 0.5f * _daojishi);
		}

		else if (_daojishi >= Animatiortime && _daojishi < Animatiortime + 2)
		{
			// On the first frame of each window the next object is shown, the previous one is
			// hidden and the tween is reset. On later frames the tween is only played forward.
			if(index[0].activeSelf == false)
			{
				twalpha.ResetToBeginning ();
				index [0].SetActive (true);
			}
			else
			{
				twalpha.PlayForward();
			}
		}
		else if (_daojishi >= Animatiortime+2 && _daojishi < Animatiortime + 4)
		{
			if(index[1].activeSelf == false)
			{
				twalpha.ResetToBeginning ();
				index [1].SetActive (true);
				index [0].SetActive(false);
			}
			else
			{
				twalpha.PlayForward();
			}
		}
		else if (_daojishi >= Animatiortime +4 && _daojishi < Animatiortime+ 6)
		{
			if(index[2].activeSelf == false)
			{
				twalpha.ResetToBeginning ();
				index [2].SetActive (true);
				index [1].SetActive(false);
			}
			else
			{
				twalpha.PlayForward();
			} 
		}
		else if (_daojishi >= Animatiortime + 6 && _daojishi < Animatiortime+8)
		{
			if(index[3].activeSelf == false)
			{
				twalpha.ResetToBeginning ();
				index [3].SetActive (true);
				index [2].SetActive(false);
				_mask.GetComponent<BoxCollider> ().size = Vector3.zero;
			}
			else
			{
				twalpha.PlayForward();
			}
		}

		else if (_daojishi > 20)
		{
			try{
				// This branch runs on every step after 20 seconds, and the empty catch discards
				// any exception raised once the root is already gone.
				Destroy (index [3].transform.root.gameObject);
			}
			catch{
				
			}
		}
	}
}
