using UnityEngine;

//카메라의 우선순위를 정함
//뷰 변환을 제외한 기본 주석은 GUIManager참조
public class CameraController : MonoBehaviour {

	public GameObject mainC;
	public GameObject throwingC;
	public GameObject headC;
	public GameObject wakeC;
	public GameObject TopV;
	public GameObject QuaterV;
	public GameObject chara;
	public static bool isThrow;
	public static float viewCount;
	
	private GameObject head;
	
	
	void Start () {
		
		isThrow = false;
		viewCount = 0.0f;
		
	}
	
	void Update () {
		
		//머리가 날아가면 카메라 이동
		if(isThrow){
			// Keeps the head camera 1 above and 1 behind the head along the body's yaw. For
			// example, rotateY 0 gives an offset of (0, 1, -1).
			headC.transform.position = head.transform.position + new Vector3(-Mathf.Sin(Headcs.rotateY *Mathf.PI/180) , 1.0f, -Mathf.Cos(Headcs.rotateY*Mathf.PI/180) );
			headC.camera.depth = 2.0f;
		}
		else if(GUIManager.GuiCount == 0){
			headC.camera.depth = 0.0f;
			throwingC.camera.depth = 0.0f;
			mainC.camera.depth = 1.0f;
		}
		
		//각도 버튼으로 뷰 변경, 정면 - 탑뷰 - 사선 순서
		if(viewCount%3 == 0){
			TopV.camera.depth = 0.0f;
			QuaterV.camera.depth = 0.0f;
		}
		else if(viewCount%3 == 1){
			TopV.camera.depth = 2.0f;
		}
		else{
			QuaterV.camera.depth = 3.0f;
		}
		
	}
	
	//낙하 카메라로 변경
	void ThrowingCamera(){
		if(GUIManager.GuiCount == 1){
			mainC.camera.depth = 0.0f;
			throwingC.camera.depth = 2.0f; 
		}
	}
	
	//날아가는 머리쪽으로 카메라 포커싱
	void FindHead(){
		head = GameObject.Find("HeadPos");
	}
	
	//탑뷰, 사선 카메라를 캐릭터 위치로 옮기고 기상 카메라를 끔
	void MoveCamera(){
		TopV.transform.position = chara.transform.position + new Vector3(0.0f, 20.0f, 10.0f);
		QuaterV.transform.position = chara.transform.position + new Vector3(15.0f, 4.0f, 10.0f);
		wakeC.camera.depth = 0.0f;
	}
	
	//목표로부터 아래에 있는 카메라로 변경
	void WakeCamera(){
		throwingC.camera.depth = 0.0f;
		wakeC.camera.depth = 2.0f;	
	}
	
}
