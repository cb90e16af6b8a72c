/*
 * Holding the left mouse button over an object tagged "left" or "right" spins the object named
 * "chara" about the world Y axis by 0.25 degrees per frame. The static Rotate field reports the
 * yaw at pointer entry minus the yaw at pointer exit. Objects on layer 8 deactivate themselves at
 * start.
 */
using UnityEngine;

public class arrow : MonoBehaviour {
	public static float Rotate;
	public GameObject cha;
	int count;

	float post;
	float last;
	// Use this for initialization
	void Start () {
		cha = GameObject.Find ("chara");
		if (this.gameObject.layer == 8) {
			this.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Recomputed every frame from the most recent enter and exit readings.
		Rotate = post - last;

	}

	void OnMouseEnter(){
		post = cha.transform.rotation.eulerAngles.y;

		Debug.Log ("post : " + post);

	}

	void OnMouseOver(){
		if (Input.GetMouseButton (0)) {
			if(this.gameObject.tag == "left"){
				cha.transform.Rotate(Vector3.down*0.25f, Space.World);
			} else if(this.gameObject.tag == "right") {
				cha.transform.Rotate(Vector3.up*0.25f, Space.World);
			}
		}
	}

	void OnMouseExit(){
		last = cha.transform.rotation.eulerAngles.y;

		Debug.Log ("last : " + last);
	}
}
