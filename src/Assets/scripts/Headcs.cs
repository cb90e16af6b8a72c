using UnityEngine;

public class Headcs : MonoBehaviour {
	
	//오브젝트 선언, 무슨 각도로 던질 것인지 결정하는 값, 머리가 멈춰있는 시간
	public GameObject body;
	public GameObject stageManager;
	public GameObject soundEffectManager;
	
	public static float rotateY;
	public static float temp;
	
	//직선 구하기
	private float x;
	private float y;
	private float z;
	private float sqrt;
	
	//콜라이더 충돌횟수
	private float collCount;
	
	//착지 판단
	private bool isLand;
	
	void Awake(){
		
		body = GameObject.Find("chara");
		stageManager = GameObject.Find ("StageManager");
		soundEffectManager = GameObject.Find("SoundEffectManager");
		// rotateY is static. It is read from "chara" when the head spawns and also drives
		// CameraController's offset.
		rotateY = body.transform.rotation.eulerAngles.y;
		
	}
	
	void Start(){
		
		isLand = false;
		temp = 0.0f;
		collCount= 0;
		
		//rotateY를 통해 방향을 정함
		x = Mathf.Sin(rotateY*Mathf.PI/180);
		y = GUIManager.HeightAngle;
		z = Mathf.Cos(rotateY*Mathf.PI/180);
		// Normalises (sin, tan 50°, cos). For rotateY 0: (0, 1.19, 1) has length ≈ 1.556, giving
		// about (0, 0.77, 0.64) × power.
		sqrt = Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2) + Mathf.Pow(z, 2));	
		
		//던지기
		GetComponent<Rigidbody>().AddForce(new Vector3(x/sqrt, y/sqrt, z/sqrt) * GUIManager.power, ForceMode.Impulse);
		// EulerRotation takes radians, so 20 here is radians.
		GetComponent<Rigidbody>().MoveRotation(Quaternion.EulerRotation(20, 0 ,0));
		transform.Rotate(new Vector3(rotateY, 0, 0));
	
	}
	
	void Update(){
		
		//머리의 직진 운동량 상태를 확인해서 temp값에 시간을 재면서 착지 시간 판단 - 1.0f를 넘으면 착지로 봄
		if(Mathf.Abs(GetComponent<Rigidbody>().velocity.x) < 0.05f)
		{
			if(Mathf.Abs(GetComponent<Rigidbody>().velocity.y) < 0.05f)
			{
				if(Mathf.Abs(GetComponent<Rigidbody>().velocity.z) < 0.05f)
				{
					temp += Time.fixedDeltaTime;
				}
			}
		}
		
		// isLand makes Landing fire once per head.
		if(temp >1.0f && !isLand){
			stageManager.SendMessage("Landing");
			isLand = true;
		}
		
		//충돌 횟수에 따라 회전하는 루틴
		if(collCount == 0)
			transform.Rotate(Vector3.right*8);
		if(collCount == 1)
			transform.Rotate(Vector3.right*2);
		if(collCount == 2)
			transform.Rotate(Vector3.right*0);
		
	}
	
	void OnCollisionEnter(Collision collision){
		
		if(collision.gameObject.tag == "pudding"){
			Debug.Log("pudding!");
			collCount = 2;
		}
		
		else if(collision.gameObject.tag == "ice"){
			collCount = 2;
			// A high angular drag damps the remaining spin on ice.
			GetComponent<Rigidbody>().angularDrag = 30f;
			Debug.Log("ice");
		}
		
		else{
			collCount++;
		}
		
		Debug.Log("Collision");
		soundEffectManager.SendMessage("BounceEffect");
		
	}
	
	//정상 상태로 머리를 만듬
	void WakeHead(){
		
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		Debug.Log("wakeHead");
		
	}
	
	//날아가던 머리를 파괴함
	void DestroyHead(){
		
		Destroy(GameObject.Find("Head1(Clone)"));
		
	}
	
}
