/*
 * Reads the best score as one Int32 from UserInformation.dat under persistentDataPath and maps it
 * to a rank title. Both are kept in statics that GUIManager shows on the Start screen. Loading
 * runs once in Awake, and again on a later frame when isLoad is set.
 */
using UnityEngine;
using System.IO;

//동적 데이터 로드
public class ScoreLoad : MonoBehaviour
{
	
	//최대값
	public static int userScore;
	public static string userTitle;
	public static bool isLoad;

	void Awake()
	{
		isLoad = false;
		LoadUserInfo();
	}
	
	void Update(){
		//isLoad가 true일 때 로드한다
		if(isLoad){
			LoadUserInfo();
		}
	}
	
	public void LoadUserInfo()
	{
		//파일을 열어서 데이터를 클래스의 멤버 변수로 이관
		if (File.Exists(Application.persistentDataPath + "/UserInformation.dat"))
		{
			Debug.Log("Exist!");
			FileStream file = File.Open(Application.persistentDataPath + "/UserInformation.dat", FileMode.Open);
			BinaryReader reader = new BinaryReader(file);
			userScore = reader.ReadInt32();
			
			// Titles step every two points: a score of 5 fails the <2 and <4 tests and gets the
			// third title, and 14 or more reaches the last.
			if(userScore < 2)
				userTitle = "Totally-Incompetent";
			else if(userScore < 4)
				userTitle = "Dumbhead";
			else if(userScore < 6)
				userTitle = "Coward Fugitive";
			else if(userScore < 8)
				userTitle = "Barely-Living-Head";
			else if(userScore < 10)
				userTitle = "Slaughter with Head";
			else if(userScore < 12)
				userTitle = "Mad Psychopath";
			else if(userScore < 14)
				userTitle = "Angel Genocider";
			else
				userTitle = "God Slayer";
			
			Debug.Log(Application.persistentDataPath);
			file.Close();
		}
		else
		{
			Debug.Log("No exist");
			// With no file, the score is 0 and gets the lowest title.
			userScore = 0;
			userTitle = "Totally-Incompetent";
			Debug.Log(userScore);
		}
		
		isLoad = false;
	}
}
