/*
 * Rotates a car carousel in steps of 60 degrees and keeps the saved selected car ID in step with
 * it. Start records each car's own starting yaw. currentCarCenterRest later uses that yaw to turn
 * the car being left back to its original facing, and carInCenter uses it to spin the selected
 * car. nextCar and lastCar write the new ID back through saveData.
 */
using UnityEngine;

public class NGUI_CarSet_DATA : MonoBehaviour
{

		private Transform m_Transform;
		public Transform[] m_CarSet;
		private TweenRotation m_CarRotation;
		/// <summary>
		/// Holds six entries, so m_CarSet may have at most six cars, and it is indexed by car ID
		/// minus 1.
		/// </summary>
		private float[] m_CarOriginalRotationY = new float[6];

		private void Start ()
		{
				m_Transform = transform;
				m_CarRotation = m_Transform.GetComponent<TweenRotation> ();
				initCar ();
		}

		private void initCar ()
		{
				for (int i=0; i<m_CarSet.GetLength (0); i++) {

						m_CarOriginalRotationY [i] = m_CarSet [i].transform.localEulerAngles.y;
				}

		}


		public void nextCar ()
		{
				// Clicks are ignored while the carousel tween is still running or while
				// ConversionSet sits at or above local y 0.
				if (m_CarRotation.enabled || GameObject.Find ("ConversionSet").transform.localPosition.y >= 0) {
						;
				} else {
						float m_Angle = m_Transform.localEulerAngles.y;
						m_CarRotation.from.y = m_Angle;
						m_Angle = m_Angle + 60;
						m_CarRotation.to.y = m_Angle;
						m_CarRotation.duration = 0.5f;
						m_CarRotation.ResetToBeginning ();
						m_CarRotation.PlayForward ();
						// Called before the ID changes, so it resets the car being rotated away
						// from.
						currentCarCenterRest ();
						int m_carID = saveData.getInstance ().getSelectCarID ();
						m_carID++;
						// IDs wrap within 1 to 6: from 6, next gives 7, which becomes 1, and
						// lastCar turns 1 into 6.
						if (m_carID > 6) {
								m_carID = 1;
						}
						Debug.Log (m_carID);
						saveData.getInstance ().setSelectCarID (m_carID);
						saveData.getInstance ().getCarValue (m_carID);

						saveData.getInstance ().setApplyCar(m_carID);
				}
		}

		public void lastCar ()
		{
				if (m_CarRotation.enabled || GameObject.Find ("ConversionSet").transform.localPosition.y >= 0) {
						;
				} else {
						float m_Angle = m_Transform.localEulerAngles.y;
						m_CarRotation.from.y = m_Angle;
						m_Angle = m_Angle - 60;
						m_CarRotation.to.y = m_Angle;
						m_CarRotation.duration = 0.5f;
						m_CarRotation.ResetToBeginning ();
						m_CarRotation.PlayForward ();
						currentCarCenterRest ();

						int m_carID = saveData.getInstance ().getSelectCarID ();
						m_carID--;
						if (m_carID < 1) {
								m_carID = 6;
						}
						Debug.Log (m_carID);
						saveData.getInstance ().setSelectCarID (m_carID);
						saveData.getInstance ().getCarValue (m_carID);

						saveData.getInstance ().setApplyCar(m_carID);
				}
		}

	public void carInCenter ()
	{
		if (GameObject.Find ("CarProperties") != null) {
			int m_carID = saveData.getInstance ().getSelectCarID ();
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().from.y = m_CarOriginalRotationY [m_carID - 1];
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().to.y = m_CarOriginalRotationY [m_carID - 1] - 60;
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().duration = 0.5f;
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().ResetToBeginning ();
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().PlayForward ();
		}

	}

	public void currentCarCenterRest ()
	{

			int m_carID = saveData.getInstance ().getSelectCarID ();
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().from.y = m_CarSet [m_carID - 1].transform.localEulerAngles.y;
			// A difference above 299 means the car has turned almost a full circle past its start.
			// For example, an original of 10 and a current of 350 give 340, so the target becomes
			// 370 and the car turns 20 degrees forward instead of 340 back.
			if (m_CarSet [m_carID - 1].transform.localEulerAngles.y - m_CarOriginalRotationY [m_carID - 1] > 299) {
					m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().to.y = m_CarOriginalRotationY [m_carID - 1] + 360;
			} else {
					m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().to.y = m_CarOriginalRotationY [m_carID - 1];
			}
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().duration = 0.5f;
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().ResetToBeginning ();
			m_CarSet [m_carID - 1].GetComponent<TweenRotation> ().PlayForward ();

	}
}
