using UnityEngine;

//BGM을 관리하는 스크립트입니다.
//처음 StartBGM(메인화면과 스테이지를 선택할 때 나오는 BGM)이 실행되다가 모드를 선택하고 난 후 GameBGM(실제 게임 진행 시 나오는 BGM),
//게임을 실패하면 OverBGM(결과 화면을 보여주는 BGM)을 진행합니다.

public class BGMManager : MonoBehaviour {
	
	/// <summary>
	/// bgmCount only moves forward 0→1→2→3, and each value lets exactly one clip start once. A
	/// value of 3 stops all further changes.
	/// </summary>
	public AudioClip StartBGM;
	public AudioClip GameBGM;
	public AudioClip OverBGM;
	
	private int bgmCount;
	
	public void Awake()
	{
		// The object survives scene loads so the music keeps playing. Clear and GUIManager find it
		// by the name "BGMManager" and destroy it before going back to the start.
		DontDestroyOnLoad(gameObject);
		bgmCount = 0;
		
	}
	
	private void Update () {
		
		//처음 접속했을 때 BGM
		if(Application.loadedLevelName == "Start"&&bgmCount == 0)
		{			
			StartBGMPlay();
		}
		
		//게임 진행 화면일 때 BGM
		if(Application.loadedLevel > 1 && bgmCount == 1)
		{
			GameBGMPlay();
		}
		
		//실패 화면일 떄 BGM
		if(Application.loadedLevelName == "GameOver" && bgmCount == 2)
		{
			OverBGMPlay();
		}
		
	}
	
	//BGM을 작동하게 합니다.
	private void StartBGMPlay(){
		gameObject.audio.clip = StartBGM;
		audio.volume = 0.8f;
		audio.Play();
		audio.loop = true;
		bgmCount = 1;
	}
	
	private void GameBGMPlay()
	{
		gameObject.audio.clip = GameBGM;
		audio.volume = 0.6f;
		audio.Play();
		audio.loop = true;
		bgmCount = 2;
	}
		
	private void OverBGMPlay()
	{
		gameObject.audio.clip = OverBGM;
		audio.volume = 0.9f;
		audio.Play();
		audio.loop = true;
		bgmCount = 3;
	}
	

	
}
