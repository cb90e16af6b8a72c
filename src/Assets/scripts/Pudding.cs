using UnityEngine;
using System.Collections;

//벽
public class Pudding : MonoBehaviour {

	private Animator pudAnim;
	
	void Start () {
		
		pudAnim = GetComponent<Animator>();
		
	}
	
	//충돌 했을 때 애니메이션 실행
	void OnCollisionEnter(Collision collision) {
			Debug.Log("Collision!");		
			// Each hit starts its own coroutine, so an earlier one can clear isColl one second
			// after its own hit.
			StartCoroutine("puddingAni");
	}
	
	IEnumerator puddingAni(){
		//애니메이션 실행 후 1초 후에 다시 isColl을 False
		Debug.Log("PlayAni");
		pudAnim.SetBool("isColl", true);
		yield return new WaitForSeconds(1.0f);			
		pudAnim.SetBool("isColl", false);
	}
	
}
