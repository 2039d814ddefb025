using UnityEngine;

public class MapClamp : MonoBehaviour {
	
	Transform m_transform;
	
	// Use this for initialization
	void Start () {
		
		m_transform=this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		m_transform.localPosition=new Vector3(Mathf.Clamp(m_transform.localPosition.x, -360, 350), Mathf.Clamp(m_transform.localPosition.y, -555, 590) ,0);
	}
}
