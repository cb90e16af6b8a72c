/*
 * Holds the game's shared static state: stage type, score and mode. In stage mode, Update spawns
 * one prefab when the "Stage1", "Stage2" or "Stage3" scene is loaded. In the "Ranking" scene it
 * runs an endless chain instead: Landing makes Goal the new Base, keeps the old base in Temp and
 * sends FlyStart. MoveSpawnPoint then finds the new SpawnPoint, destroys Temp and calls NextStage.
 * NextStage scores a point, places a random next Goal, moves chara to the spawn point and resets
 * touch, GUI and camera state.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {
	//ステージ配列
	private enum STAGE{
		Castle,
		Ice,
		Pudding,
	}

	//オブジェクトのプレハブ
	public GameObject castle;
	public GameObject ice;
	public GameObject pudding;
	public GameObject chara;
	public GameObject spawnPoint;
	public GameObject cameraController;
	public GameObject guiManager;

	//Landing場所
	public static Vector3 landingPoint;


	public static int stageNum;
	public static int sceneNum;
	public static int score;
	public static bool StageMode;

	public static bool stageOn;

	//ステージの内容
	GameObject Temp;
	GameObject Base;
	GameObject Goal;

	float TempAngle;


	void Awake(){
		StageMode = true;
	}

	void Start () {
		if (Application.loadedLevelName == "Ranking") {
			StageMode = false;
		}

		stageOn = false;
			
		if(StageMode == false) {
			// Starting at -1 makes the first NextStage raise the score to 0, so the stageNum == 0
			// && score > 0 check skips rotating the initial Base.
			score = -1;
			stageNum = 0;
			sceneNum = 0;
			Base = GameObject.Find ("Base");
			NextStage ();
		}

	}

	void Update () {

		//メインシーンへ行った時、Baseに行く
		if (Application.loadedLevelName == "Stage1" && stageOn==false) {
			Instantiate(castle, new Vector3(0,-1,Random.Range(7,15)), Quaternion.Euler(new Vector3(0,Random.Range(150,210),0)));
			stageOn = true;
		}

		if (Application.loadedLevelName == "Stage2" && stageOn==false) {
			Debug.Log("stage2");
			Instantiate(ice, new Vector3(0,-13,Random.Range(7,15)), Quaternion.Euler(new Vector3(-90,Random.Range(0,360),0)));
			stageOn = true;
		}

		if (Application.loadedLevelName == "Stage3" && stageOn==false) {
			Instantiate(pudding, new Vector3(Random.Range(-7,8),0,Random.Range(7,15)), Quaternion.Euler(new Vector3(0,0,0)));
			stageOn = true;
		}
	}

	//Landing実行
	void Landing () {
		Temp = Base;
		Base = Goal;
		chara.SendMessage ("FlyStart");
	}

	//キャラを次の足場へ運ぶ
	void MoveSpawnPoint () {
		spawnPoint = GameObject.Find ("SpawnPoint");
		Destroy (Temp);
		NextStage ();

	}

	void NextStage () {

		score++;


		// stageNum still holds the previous pick, which is the type of the platform just made
		// Base. A castle base turns -90 degrees on Y; an ice base rolls by 185 minus the random
		// yaw it was spawned with.
		if (stageNum == 0 && score > 0) {
			Base.transform.Rotate (new Vector3 (0.0f, -90.0f, 0.0f));
		}
		else if (stageNum == 1) {
			Base.transform.Rotate (new Vector3 (0.0f, 0.0f, 185.0f - TempAngle));
		}

		// The integer Random.Range excludes its upper bound, giving 0, 1 or 2.
		stageNum = Random.Range (0,3);

		switch (stageNum) {
		case 0:
			Goal = (GameObject)Instantiate (castle, new Vector3 (Random.Range(-5,6), Random.Range(-2,2), Base.transform.position.z + 15.0f), Quaternion.Euler (new Vector3 (0.0f, 180.0f, 0.0f)));
			break;

		case 1:
			TempAngle = Random.Range(0,360);

			Goal = (GameObject)Instantiate (ice, new Vector3 (0.0f, -13.0f, Base.transform.position.z + 20.0f), Quaternion.Euler (new Vector3 (-90.0f, TempAngle, 0.0f)));
				break;

		case 2:
				int tempZ;
				int maxZ;
			// An ice base puts the pudding 15 to 17 units ahead; any other base puts it 13 to 15
			// units ahead.
			if(Base.tag == "ice") {
				tempZ = 15;
				maxZ = 18;
			} else {
				tempZ = 13;
				maxZ = 16;
			}

			Goal = (GameObject)Instantiate (pudding, new Vector3 (Random.Range(-6,7), Random.Range(-1,1), Base.transform.position.z +  Random.Range(tempZ, maxZ)), Quaternion.Euler (new Vector3 (0.0f, 0.0f, 0.0f)));
				break; 
		}
			

		//Charactorの移動をさす
		chara.transform.position = spawnPoint.transform.position + new Vector3 (-0.0f, -1.0f, 0.0f);
		chara.transform.rotation = spawnPoint.transform.rotation;
		guiManager.transform.position = chara.transform.position;

		//ステート切り替え
		TouchManager.isLand = true;
		GUIManager.bCount = 0;
		GUIManager.GuiCount = 0;

		//カメラモードをクリア
		 cameraController.SendMessage ("MoveCamera");


		Destroy (spawnPoint);
	}

}
