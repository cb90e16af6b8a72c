using UnityEngine;
using System.Collections;

//몸통에 붙는 스크립트입니다.
//머리를 던지면 몸은 애니메이션을 실행하고, 머리는 목적지로 날라갑니다.

public class Body : MonoBehaviour {
	
	public GameObject thrower;
	public GameObject cameraController;
	public GameObject stageManager;
	
	
	private Animator anim;
	private GameObject head;
	private GameObject dest;
	private bool isFlying;
	
	
	void Awake(){
		anim = GetComponent<Animator>();
		
	}
	
	void Update(){
		//날아갈 때만 위치 update
		if(isFlying)
			Flying();
	}
	
	//던지는 애니메이션을 실행합니다.
	private void AniStart(){
		StartCoroutine("StartAni");
		Debug.Log("AniStart");
	}
	
	//몸이 날아가는 함수를 실행합니다.
	private void FlyStart(){
		StartCoroutine("StartFly");
	}
	
	//일어나고, 카메라를 변경하며, 머리를 날립니다.
	IEnumerator StartAni () {
		
		cameraController.SendMessage("ThrowingCamera");
		yield return new WaitForSeconds(0.5f);	
		
		//일어나는 애니메이션 실행
		anim.SetBool("isPlay", true);
		yield return new WaitForSeconds(0.9f);			
		
		//몸에 붙어 있는 머리를 찾아 목에 오브젝트를 생성하며, 머리는 비활성화 시킴
		head = GameObject.Find("Bip001 HeadNub");
		// The head is found by its object name. The thrown copy spawns at its pose, and the
		// original is hidden so only one head shows.
		Instantiate(thrower, head.transform.position, head.transform.rotation);
		head.SetActive(false);		
		
		yield return new WaitForSeconds(0.8f);			
		//날아가는 머리쪽으로 카메라 포커싱
		cameraController.SendMessage("FindHead");
		// While isThrow is set, CameraController follows HeadPos every frame, so FindHead must
		// already have run.
		CameraController.isThrow = true;
		anim.SetBool("isPlay", false);
		
	}
	
	//몸이 날아갈 목적지를 찾고, 날아가는 애니메이션 실행
	IEnumerator StartFly(){
		
		dest = GameObject.Find("HeadPos");
		isFlying = true;
		anim.SetBool("isFly", true);
		
		//잠시 후 카메라를 변경함
		yield return new WaitForSeconds(0.5f);
		// isThrow is cleared first so the head-follow camera drops out. ThrowingCamera only
		// switches while GuiCount is 1.
		CameraController.isThrow = false;
		cameraController.SendMessage("ThrowingCamera");
		
		Debug.Log("End");
		
	}
	
	//도착하면 잠이 깸
	IEnumerator WakeUp(){
		
		GUIManager.isFadeOut = true;
		
		yield return new WaitForSeconds(0.5f);			
		
		//머리가 도착했을 때 몸을 머리 위치로 옮김
		gameObject.transform.position = dest.transform.position - new Vector3(0.0f, 1.0f, 0.4f );
		//머리를 바로 서게 하며, 카메라를 변경함, 도착한 머리를 파괴한다.
		dest.SendMessage("WakeHead");
		cameraController.SendMessage("WakeCamera");
		dest.SendMessage("DestroyHead");
		head.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);		
		
		//날아가는 애니메이션을 멈추고, 일어서는 애니메이션을 실행함
		anim.SetBool("isFly", false);
		anim.SetBool("isWake", true);
		
		yield return new WaitForSeconds(1.5f);		
		
		//랭킹 모드면 스폰 위치를 옮기고, 스테이지 모드면 다음 단계로 넘어감
		if (Application.loadedLevelName == "Ranking") {
			stageManager.SendMessage("MoveSpawnPoint");
		} else if (Application.loadedLevel > 1 && Application.loadedLevel < 5) {
			StageManager.sceneNum++;
			StageManager.stageOn = false;
			Application.LoadLevel(StageManager.sceneNum+2);
		}
		
		anim.SetBool("isWake", false);
		
	}	
	
	//목표로 점점 이동함 : transform.Translate이용
	private void Flying(){
		
		//남은 거리 계산
		Vector3 dis = dest.transform.position - gameObject.transform.position;
		
		//도착하면 잠을 깨우는 함수 실행하고 비행 isFlying끔
		if(dis.x<1.5f && dis.y < 2.0f && dis.z < 1.5f){
			StartCoroutine("WakeUp");
			Debug.Log("Destination");
			isFlying= false;
			}
		else
			//거리/제곱값을 곱함으로써 서서히 움직이게 하는 Lerp함수와 비슷한 기법
			gameObject.transform.Translate(2.0f * (dis-new Vector3(0.0f, 1.0f, 0.2f)) / (Mathf.Pow(dis.x, 2) + Mathf.Pow(dis.y, 2) + Mathf.Pow(dis.z, 2)));
		
	}
	
	
	
	
	
}
