/*
 * Writes the Ranking score to UserInformation.dat as one Int32, the layout ScoreLoad reads.
 * GUIManager.GameOver sets isSave, Update polls it, and SaveUserInfo clears it.
 */
using UnityEngine;
using System.IO;

//동적 데이터 Save
public class ScoreSave : MonoBehaviour
{
	public static bool isSave;
	
	private int userScore;
	
	void Start()
	{
		isSave = false;
	}
	
	void Update(){
		//true일 때 저장
		if(isSave){
			SaveUserInfo();
		}
	}
	
	public void SaveUserInfo()
	{
		if (File.Exists(Application.persistentDataPath + "/UserInformation.dat"))
		{
			//기존 기록보다 높을 때만 덮어쓴다
			if(StageManager.score > ScoreLoad.userScore){
				// The test uses ScoreLoad's cached value, and an equal score is not rewritten.
				userScore = StageManager.score;
				FileStream fileloader = File.Open(Application.persistentDataPath + "/UserInformation.dat", FileMode.Open);
				BinaryWriter writer = new BinaryWriter(fileloader);
				writer.Write(userScore);
				fileloader.Close();
			}
		}
		else
		{
			//파일을 만들어서 쓴다
			userScore = StageManager.score;
			FileStream file = File.Create(Application.persistentDataPath + "/UserInformation.dat");
			BinaryWriter writer = new BinaryWriter(file);
			writer.Write(userScore);
			file.Close();
		}
		
		isSave = false;
	}
}
