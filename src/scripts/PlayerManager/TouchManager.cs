/*
 * Each frame this script polls every active touch and records where each finger first touched
 * down. For each touch it computes how far the finger has moved since then, and raises begin, move
 * or end events for fingers 0 and 1, all of which are handled by OnTouch. OnTouch turns the change
 * in drag since its previous call into a yaw rotation of chara. Horizontal or vertical drag is
 * used depending on CameraController.viewCount modulo 3, and the rotation happens only while
 * GUIManager.GuiCount is 0. When the static isLand flag has been set, the next handled touch
 * clears all drag and rotation state instead of rotating, then lowers the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchManager : MonoBehaviour {

	public GameObject chara;
	public static bool isLand;

	private float postDx;
	private float deltaDx;

	private float postDy;
	private float deltaDy;

	private float postRotate;

	private float x;
	private float y;
	private float dx;
	private float dy;

	/// <summary>
	/// Start position of each finger, indexed by fingerId, so dx and dy are the total displacement
	/// since the touch began, not the movement in one frame.
	/// </summary>
	private Vector2[] delta = new Vector2[5];

	delegate void listener(string type, int id, float x, float y, float dx, float dy);

	event listener begin0;
	event listener begin1;
	event listener begin2;
	event listener begin3;
	event listener begin4;
	event listener move0;
	event listener move1;
	event listener move2;
	event listener move3;
	event listener move4;
	event listener end0;
	event listener end1;
	event listener end2;
	event listener end3;
	event listener end4;

	static Dictionary<string, int> e;


	void Start()
	{
		postDx = 0.0f;
		postRotate = 0.0f;
		isLand = false;

		// Only fingers 0 and 1 get handlers; the events for fingers 2 to 4 are never subscribed or
		// raised.
		begin0 += OnTouch;
		begin1 += OnTouch;
		move0 += OnTouch;
		move1 += OnTouch;
		end0 += OnTouch;
		end1 += OnTouch;
	}

	void Update()
	{
		TouchCount();
	}

	public void TouchCount()
	{
		int touchCount = Input.touchCount;	// タッチの検出

		if (touchCount == 0) {
			return;
		}
		
		
		for (int i = 0; i < touchCount; i++) {
			Touch T = Input.GetTouch(i);	// Input.touchesでも可 -> Touch[]が返値
			int id = T.fingerId;
			Vector2 P = T.position;
			
			
			if (T.phase == TouchPhase.Began) {
				delta[id] = T.position;
			}
			
			x = P.x;
			y = P.y;
			
			if (T.phase == TouchPhase.Began) {
				dx = dy = 0;
			}
			else {
				dx = P.x - delta[id].x;
				dy = P.y - delta[id].y;
			}
			
			
			
			if (T.phase == TouchPhase.Began) {
				switch(id) {
				case 0: if (begin0 != null) { begin0("begin", id, x, y, dx, dy); } break;
				case 1: if (begin1 != null) { begin1("begin", id, x, y, dx, dy); } break;
				}
			}
			else if (T.phase == TouchPhase.Moved) {
				switch(id) {
				case 0: if (move0 != null) { move0("move", id, x, y, dx, dy); } break;
				case 1: if (move1 != null) { move1("move", id, x, y, dx, dy); } break;
				}
			}
			else if (T.phase == TouchPhase.Ended) {
				switch(id) {
				case 0: if (end0 != null) { end0("end", id, x, y, dx, dy); } break;
				case 1: if (end1 != null) { end1("end", id, x, y, dx, dy); } break;
				}
			}
		}
		
	}

	public void OnTouch(string type, int id, float x, float y, float dx, float dy)
	{
		// タッチ画面内で指が動いた時の処理
		if (type == "begin") {
			
		} else if (type == "move") {

			Debug.Log ("Move");
			// dx is cumulative, and postDx holds the dx at the last applied rotation, so their
			// difference is the drag since then. For example, dx going from 30 to 45 gives deltaDx
			// 15, which turns the character 1 degree (15 / 15).
			deltaDx = dx - postDx;
			deltaDy = dy - postDy;

		} else if (type == "end") {
			deltaDx = deltaDy = 0.0f;
		}

		if (!isLand) {

			if (GUIManager.GuiCount == 0 && (CameraController.viewCount % 3) == 0) {	
				// The rotation is rebuilt from the stored postRotate plus the increment rather
				// than added to the current transform. Reading postRotate back from eulerAngles
				// keeps it in the 0 to 360 range.
				chara.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, postRotate + deltaDx / 15.0f, 0.0f));
				postDx = dx;
				postRotate = chara.transform.rotation.eulerAngles.y;
			} 

			if (GUIManager.GuiCount == 0 && (CameraController.viewCount % 3) == 1) {	
				// In this view, vertical drag turns the character; an upward drag (positive
				// deltaDy) reduces the yaw.
				chara.transform.rotation = Quaternion.Euler (new Vector3 (0.0f, postRotate - deltaDy / 15.0f, 0.0f));
				postDy = dy;
				postRotate = chara.transform.rotation.eulerAngles.y;
			} 
		} else {
			// The touch event that sees isLand only resets state and does not rotate. Because
			// postRotate becomes 0, the next rotation is measured from yaw 0.
			dx = 0.0f;
			postDx = 0.0f;
			deltaDx = 0.0f;
			dy = 0.0f;
			postDy = 0.0f;
			deltaDy = 0.0f;
			postRotate = 0.0f;

			isLand = false;
			Debug.Log ("isLand!");
		}
	}
}
