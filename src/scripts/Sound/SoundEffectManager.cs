/*
 * The sound object survives scene loads, and Update steps effectCount from 0 through 3. State 1
 * loops the cry in the "Start" scene, state 2 clears the clip once a level index above 1 is
 * loaded, and state 3 loops the help sound in "GameOver". Because effectCount only moves forward,
 * each looped sound starts once per run.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {
	public AudioClip BabyCry;
	public AudioClip Bounce;
	public AudioClip Scream;
	public AudioClip HelpMe;

	//Effectの数
	private int effectCount;
	
	void Awake() {
		DontDestroyOnLoad (gameObject);
	}

	void Update() {
		if (Application.loadedLevelName == "Start" && effectCount == 0) {
			StartEffect();
		}

		if(Application.loadedLevel > 1 && effectCount == 1){
			// Advancing to 2 arms the game-over check.
			audio.clip = null;
			effectCount = 2;
		}

		if (Application.loadedLevelName == "GameOver" && effectCount == 2) {
			OverEffect();
			Debug.Log("Over");
		}
	}
	//スタート音
	void StartEffect () {
		gameObject.audio.clip = BabyCry;
		audio.volume = 0.8f;
		audio.Play ();
		audio.loop = true;
		
		effectCount = 1;
	}

	void BounceEffect() {
		audio.volume = 0.8f;
		// PlayOneShot plays over the current clip without replacing it.
		audio.PlayOneShot (Bounce);
		}	
	
	void FallEffect() {
		audio.volume = 1.0f;
		audio.PlayOneShot (Scream);
		Debug.Log ("fall");
	}

	//ゲームオーバー音
	void OverEffect() {
		gameObject.audio.clip = HelpMe;
		audio.volume = 0.8f;
		audio.Play ();
		audio.loop = true;

		effectCount = 3;

	}
}
