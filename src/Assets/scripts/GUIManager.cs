using UnityEngine;

//UI를 관리하는 스크립트입니다.
[ExecuteInEditMode]
public class GUIManager : MonoBehaviour {
	
	//버튼 설정, 몇번째 클릭했는지, 몇번 BGM을 실행했는지, 어느쪽으로 던졌는지 결정하는 값, Score스타일, 게임을 시작할 수 있는지 판단, 끝났는지인지 판단, PopUp창의 활성화를 판단
	public GameObject character;
	public GameObject ShootButton;
	public GameObject SoundEffectManager;
	public GUIStyle cameraButton;
	public GUIStyle StageButton;
	public GUIStyle RankingButton;
	public GUIStyle retry;
	public GUIStyle Score;
	public GUIStyle ScoreBack;
	public GUIStyle label;
	public GUIStyle label1;
	public GUIStyle label2;
	
	//각종 그림들
	public Texture Fade;
	public Texture Stage1;
	public Texture Stage2;
	public Texture Stage3;
	public Texture Ranking;
	public Texture Gauge;
	public Texture Gauge2;
	public Texture GaugeBack;
	public Texture button1;
	
	//팝업창
	public Rect windowRect;
	public GUISkin skin;
	
	/// <summary>
	/// Statics are shared across scenes and are reset in each GUIManager's Start.
	/// </summary>
	public static float GuiCount;
	public static float HeightAngle;
	public static float power;
	/// <summary>
	/// bCount is 0 before the throw, 1 once power is fixed, and 3 after the animation starts. The
	/// view button hides from 2 upward.
	/// </summary>
	public static float bCount;
	public static float alpha;
	public static bool isClick;
	public static bool isStart;
	public static bool isPopUp;
	public static bool isFadeIn;
	public static bool isFadeOut;
	
	private float CosH;
	private float CosV;	
	
	//스크롤바 위치 델타 정함
	private float BallPosH;
	
	//주기 안에서의 경과 시간
	private float t;
	
	//주기가 시작된 시간
	private float temp;
	
	//스크롤 스킬바의 이동량
	private float scrollPos;
	
	private float clickPos;
	
	//스코어 넘버의 첫째 넘버
	private float front;
	
	//스코어 넘버의 둘째 넘버
	private float back;
	
	//게이지 조절
	private float gaugeSize;
	
	//지면에 머리 충돌 판정
	private bool isOver;
	
	
	void Start () {
		
		//초기값 설정
		GuiCount = 0.0f;
		bCount = 0.0f;
		isClick = false;
		isStart = false;
		isOver = false;
		isPopUp = false;
		isFadeIn = false;
		isFadeOut = false;
		SoundEffectManager = GameObject.Find("SoundEffectManager");
		
		//팝업창 사이즈 정하기
		windowRect = new Rect (Screen.width*0.3f, Screen.height*0.3f, Screen.width*0.4f, Screen.height*0.4f);

	}
	
	void OnGUI () {
		
		SelectMode();
		StageText();
		ScoreCount();
		CameraMode();
		
		// Escape or a right-button release opens the exit popup, but only on Start and GameOver.
		if(Input.GetKey(KeyCode.Escape)||Input.GetMouseButtonUp(1)){
			if(Application.loadedLevelName == "Start" || Application.loadedLevelName == "GameOver"){
				isPopUp = true;
			}
		}
		
		//팝업창 띄우기
		if(isPopUp){
			windowRect = GUI.Window (0, windowRect, DoMyWindow, string.Empty, skin.window);
		}
		
		//날리기 전 까지 스크롤바 값 따라감
		if(GuiCount == 0){
			BallPosH = scrollPos;
		}
		
		//날리는 순간, 높이값 정해지고, 얼마만큼 날라가는지 결정됨 - power = 5 + 12 * (스크롤바의 위치 비율)
		if(GuiCount == 1 && bCount == 0.0f){
			BallPosH = scrollPos*1.15f;
			power = 5.0f + 12.0f*BallPosH / (Screen.width *0.18f * 1.15f);
			// tan 50° ≈ 1.19. Headcs uses this as the upward component of the throw direction.
			HeightAngle = Mathf.Tan(50.0f*Mathf.PI/180);
			bCount = 1.0f;
		}
		
		//게이지 툴바 - 배경 : GaugeBack, 게이지 : Gauge, 오른쪽에서 덮는 바 : Gauge2
		if(GuiCount == 0 && CameraController.viewCount % 3 == 0 && Application.loadedLevel > 1 && Application.loadedLevelName != "GameOver"&& isStart){
			// The cover bar shrinks as scrollPos grows: it spans the full 25% at 0 and nothing at
			// the maximum.
			gaugeSize = Screen.width * 0.25f * (1 - scrollPos / (Screen.width *0.18f) );
			GUI.DrawTexture(new Rect (Screen.width * 0.57f, Screen.height * 0.85f, Screen.width * 0.25f, Screen.height * 0.10f), GaugeBack);
			GUI.DrawTexture(new Rect (Screen.width * 0.57f, Screen.height * 0.85f, Screen.width * 0.25f, Screen.height * 0.10f), Gauge);			
			GUI.DrawTexture(new Rect (Screen.width * 0.82f - gaugeSize, Screen.height * 0.85f, gaugeSize, Screen.height * 0.10f), Gauge2);			
		}		
			
		//날리기 시작하면 character에서 AniStart 애니메이션 실행
		if(GuiCount==1 && bCount == 1.0f)
		{
			// Moving bCount to 3 makes this send happen once per throw.
			character.SendMessage("AniStart");
			bCount = 3.0f;
		}
		
		if(isOver)
		{
			GameOver();
		}
		
		//GameOver 화면에서 retry 버튼 처리
		ReturnToStart();
		
		//화면 이동시 검은 배경만 어두워졌다 밝아짐
		if(isFadeOut){
			// Alpha climbs to 1.5 although colour caps at 1, so the screen holds black for about
			// half a second. Fade-in likewise runs down to -0.5.
			alpha += Time.deltaTime;			
			GUI.color = new Color(0.0f,0.0f,0.0f, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fade);
			if(alpha > 1.5f){
				isFadeOut = false;
				isFadeIn = true;
			}
		}
		if(isFadeIn){
			alpha -= Time.deltaTime;			
			GUI.color = new Color(0.0f,0.0f,0.0f, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fade);
			if(alpha < -0.5f){
				isFadeIn = false;
			}
		}
	}
	
	//FixedUpdate로 한 프레임마다 바의 위치 설정
	void FixedUpdate( ) {
		
		// A 2-second triangle wave: scrollPos rises over 0..1 s, falls over 1..2 s, and the cycle
		// restarts at 2 s. At width 800 and t = 0.5, scrollPos is 72.
		t = Time.timeSinceLevelLoad - temp;
		
		//시간에 따른 바의 위치 설정(2초를 1주기로, 0에서 최대로 갔다가 다시 0으로) - 주기 시작 시간은 temp에 저장
		if(t>0 && t<1){
			scrollPos = t * Screen.width *0.18f;
		}
		
		if(t>1 && t<2){		
			scrollPos = (2-t) * Screen.width *0.18f;
		}	
			
		if(t >= 2){
			temp = Time.timeSinceLevelLoad;
		}

	}
	
	//트리거에 걸렸을 때 GameOver애니메이션 출력
	void OnTriggerEnter(Collider other) {
		
		// A head-tagged collider entering this trigger ends the round.
		if(other.gameObject.tag == "head")
		{
			isOver = true;
			Debug.Log("Trigger");
			SoundEffectManager.SendMessage("FallEffect");
		}
		
	}	
	
	void SelectMode(){
		
		//모드 버튼 설정
		if(Application.loadedLevelName == "Start"){
			if(GUI.Button(new Rect(Screen.width*0.1f, Screen.height*0.5f, Screen.width*0.2f, Screen.height*0.1f), string.Empty, StageButton))
			{
				Application.LoadLevel("Stage1");
			}
			if(GUI.Button(new Rect(Screen.width*0.67f, Screen.height*0.5f, Screen.width*0.3f, Screen.height*0.1f), string.Empty, RankingButton))
			{
				StageManager.StageMode = false;
				Application.LoadLevel("Ranking");
			}
			GUI.Label(new Rect(Screen.width*0.67f, Screen.height*0.73f, Screen.width*0.3f, Screen.height*0.1f), ScoreLoad.userTitle, label1);
			GUI.Label(new Rect(Screen.width*0.67f, Screen.height*0.8f, Screen.width*0.3f, Screen.height*0.1f), "Survive : "+ScoreLoad.userScore, label2);
		}
		
	}
	
	void StageText(){
		
		//스테이지 설명
		if(Application.loadedLevel > 1 && Application.loadedLevel < 7 && !isStart){
			GUI.color = new Color(0.0f ,0.0f, 0.0f, 0.8f);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fade);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			if(Application.loadedLevelName == "Stage1")
			{
				GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.3f, Screen.width*0.6f, Screen.height*0.4f), Stage1);
			}
			else if(Application.loadedLevelName == "Stage2")
			{
				GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.3f, Screen.width*0.6f, Screen.height*0.4f), Stage2);
			}	
			else if(Application.loadedLevelName == "Stage3")
				GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.3f, Screen.width*0.6f, Screen.height*0.4f), Stage3);		
				
			else if(Application.loadedLevelName == "Ranking")
				GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.3f, Screen.width*0.6f, Screen.height*0.4f), Ranking);	
			
			//클릭하면 설명 부분이 지워짐
			if(Input.GetMouseButtonUp(0)){
				isStart = true;
				ShootButton.SetActive(true);
			}
			
		}
		
	}
	
	void ScoreCount(){
		
		//스코어 나타냄
		back = StageManager.score % 10;
		
		//Ranking 모드일 때 10이 넘는 스코어를 표기함
		if(Application.loadedLevelName == "Ranking" && isStart)
			{
				GUI.Button(new Rect(Screen.width*0.85f, Screen.height*0.025f, Screen.width*0.1f, Screen.height*0.15f), string.Empty, ScoreBack);
				GUI.Label(new Rect(Screen.width*0.845f, Screen.height*0.05f, Screen.width*0.1f, Screen.height*0.1f), front+ " "+back, Score);
			}
		
		front = StageManager.score / 10;
	}
	
	void CameraMode(){
		//뷰 변환
		if(bCount < 2.0f && Application.loadedLevel > 1 && Application.loadedLevelName != "GameOver" && isStart){
			if(GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.width*0.1f, Screen.height*0.15f), string.Empty, cameraButton)){
				CameraController.viewCount++;
			}
		}
	}
	
	void GameOver(){
		
		//랭킹 모드만 스코어를 저장함
		if(Application.loadedLevelName == "Ranking"){
			ScoreSave.isSave = true;
		}
			
		//어두워지며, GameOver씬으로 이동
		alpha += Time.deltaTime/4.0f;
		Debug.Log(alpha);
		GUI.color = new Color(0.0f, 0.0f, 0.0f, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fade);
		if(alpha > 1.3f){
			isOver = false;
			alpha = 0.0f;
			Application.LoadLevel("GameOver");
		}
		
	}
	
	void ReturnToStart(){
		
		//retry버튼으로 설정 초기화 후 시작화면으로 돌아감
		if(Application.loadedLevelName == "GameOver"){
			if(GUI.Button(new Rect(Screen.width*0.7f, Screen.height*0.8f, Screen.width*0.25f, Screen.height*0.10f), string.Empty, retry)){
				Destroy(GameObject.Find("BGMManager"));
				Destroy(GameObject.Find("SoundEffectManager"));
				front = 0;
				back = 0;
				StageManager.sceneNum = 0;
				// Build index 1 is the scene Dummy also loads.
				Application.LoadLevel(1);
			}
		}
		
	}
	
	void DoMyWindow(int windowID){
		
		//왼쪽 상단에 팝업창 제목
		GUI.Label(new Rect(Screen.width*0.05f, Screen.height*0.025f, Screen.width*0.3f, Screen.height*0.1f), "Exit?", label);
		
		//확인버튼
		if(GUI.Button(new Rect(Screen.width*0.025f, Screen.height*0.175f, Screen.width*0.175f, Screen.height*0.175f), "OK",skin.button))
		{
			Application.Quit();
		}
		
		//취소버튼
		if(GUI.Button(new Rect(Screen.width*0.2f, Screen.height*0.175f, Screen.width*0.175f, Screen.height*0.175f), "Cancel",skin.button))
		{
			isPopUp = false;
		}
		
	}
	
}
