/*
 * Draws a congratulation window covering the middle 60% of the screen on every GUI pass. Its OK
 * button removes the sound objects, resets the stage counter and loads the Start scene.
 */
using UnityEngine;

//최종 파트(메인화면 출력)의 Clear창을 보여줍니다.
[ExecuteInEditMode]
public class Clear : MonoBehaviour {

	
	public GUIStyle label;
	public GUISkin skin;
	
	private Rect windowRect;
	private string message;
	
	void Start () {
		windowRect = new Rect (Screen.width*0.2f, Screen.height*0.2f, Screen.width*0.6f, Screen.height*0.6f);
		message = "How could you clear all these... you must be crazy! From this stage, please enjoy them at real version. If you wait for a little, maybe, or maybe, real version would be released..?";
	}
	
	void OnGUI(){
		windowRect = GUI.Window (0, windowRect, Congratulation, string.Empty, skin.window);
	}
	
	private void Congratulation(int windowID){
		GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.025f, Screen.width*0.5f, Screen.height*0.1f), " Congratulation!!", skin.label);
		GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.125f, Screen.width*0.5f, Screen.height*0.3f), message, label);	
		//시작 화면으로부터 다시 실행됨
		if(GUI.Button(new Rect(Screen.width*0.17f,Screen.height*0.38f ,Screen.width*0.25f, Screen.height*0.2f), "OK",skin.button)){
			// BGMManager calls DontDestroyOnLoad on itself, so it outlives scene loads and is
			// removed here. sceneNum goes back to 0 because Body loads scene sceneNum+2 for the
			// next stage.
			Destroy(GameObject.Find("BGMManager"));
			Destroy(GameObject.Find("SoundEffectManager"));
			StageManager.sceneNum = 0;
			Application.LoadLevel("Start");	
		}	
	}
}
