using UnityEngine;

//여기선 해상도 고정하고 1초 후 게임으로 연결해줌
public class Dummy : MonoBehaviour {
	
	void Start () {
		Screen.SetResolution(800, 480, true);
	}
	
	void Update () {
		
		// Time.time counts from app start, so this loads build index 1 about one second after
		// launch.
		if(Time.time > 1){
			Application.LoadLevel(1);
		}
		
	}
}
