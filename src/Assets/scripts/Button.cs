using UnityEngine;

//버튼의 Disable을 관리함
public class Button : MonoBehaviour {
	
	void Start(){
		// Hidden at start. StageText re-enables it after the intro click.
		gameObject.SetActive(false);
	}

	void OnMouseDown () {
		//클릭하면 GUICount를 늘림
		GUIManager.GuiCount++;
		GUIManager.isClick = true;
		Debug.Log("Click, "+GUIManager.GuiCount);
	}

}
