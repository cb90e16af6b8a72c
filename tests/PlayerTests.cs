/*
 * each test boots the scripts afresh into a temporary data folder, then drives the scenes through
 * text commands handed to Player.Do (waits, clicks, drags, held keys, button presses, trigger
 * entries, hits and rests) and reads the outcome from the scripts' statics, the objects in
 * Engine.objects, what GUI recorded as drawn and what was printed to the console. The helpers
 * build on one another: Stage or Ranking open a run, Throw shoots, and Land or Fall finish a throw
 * and wait with Until for the next scene or score.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// each job played through the player's command runner, from a new start
public class PlayerTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty folder for the
	/// best score file
	/// </summary>
	string data = Directory.CreateTempSubdirectory().FullName;
	StringWriter output = new StringWriter();

	public PlayerTests() {
		Console.SetOut(output);
		Boot();
	}

	// as a new process: the scripts' statics cleared, then scene 0
	void Boot() {
		// every non-constant static of every type in the scripts' assembly goes back to zero or
		// null; field initializers are not run again
		foreach (Type t in typeof(StageManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Player.Start(data);
	}

	static void Run(params string[] lines) {
		foreach (string line in lines) Player.Do(line);
	}

	/// <summary>
	/// drawn entries read kind, style or texture name, quoted text, then rect, so "button
	/// StageButton" matches any button in that style
	/// </summary>
	static bool Drawn(string part) {
		return GUI.drawn.Any(d => d.Contains(part));
	}

	/// <summary>
	/// first object with exactly this name, or null when there is none
	/// </summary>
	static GameObject Object(string name) {
		return Engine.objects.Find(o => o.name == name);
	}

	/// <summary>
	/// a parameter never set reads as false
	/// </summary>
	static bool Animated(string name, string parameter) {
		return Object(name).GetComponent<Animator>().parameters.GetValueOrDefault(parameter);
	}

	/// <summary>
	/// Unity-style euler angles keep y in 0 to 360, so a small left turn reads just under 360
	/// </summary>
	static float Turn() {
		return Object("chara").transform.rotation.eulerAngles.y;
	}

	/// <summary>
	/// at most 1000 steps of 0.02 s, so a run that never gets there fails on the assert instead of
	/// looping
	/// </summary>
	static void Until(Func<bool> done) {
		for (int i = 0; i < 1000 && !done(); i++) Run("wait 0.02");
		Assert.True(done());
	}

	// Start, then the Stage button: Stage1 under its briefing
	static void Stage() {
		Run("wait 1.1", "click 150 265", "wait 0.1");
	}

	/// <summary>
	/// same timing as Stage; the click lands on the Ranking button instead
	/// </summary>
	static void Ranking() {
		Run("wait 1.1", "click 650 265", "wait 0.1");
	}

	// a throw whose head falls into the trigger, up to the GameOver scene
	static void Fall() {
		Throw();
		// the head enters the trigger on GUIManager, which counts as a fall
		Run("enter HeadPos GUIManager");
		Until(() => Application.loadedLevelName == "GameOver");
		// one more frame so the new scene has drawn
		Run("wait 0.02");
	}

	static void Throw() {
		// the click dismisses the briefing before the shot
		Run("click 400 240", "press ShootButton", "wait 2.3");
	}

	// a throw whose head comes to rest, then the flight and wake up to the next stage or platform
	static void Land() {
		int level = Application.loadedLevel, score = StageManager.score;
		Throw();
		Run("rest HeadPos");
		// a stage run moves to another scene while a ranking run stays in its scene and counts the
		// score, so either change ends the wait
		Until(() => Application.loadedLevel != level || StageManager.score != score);
		Run("wait 0.02");
	}

	[Fact]
	public void BootSetsTheScreenAndLoadsStartAfterOneSecond() {
		Run("wait 1");
		Assert.Equal(800, Screen.width);
		Assert.Equal(480, Screen.height);
		// one second is not yet enough to leave the first scene
		Assert.Equal("Dummy", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void StartMenuShowsTheBestScoreAndLoadsStageOrRanking() {
		// best score saved as a raw 4-byte int before Start reads it
		File.WriteAllBytes(data + "/UserInformation.dat", BitConverter.GetBytes(5));
		Run("wait 1.2");
		Assert.True(Drawn("button StageButton") && Drawn("button RankingButton"));
		Assert.True(Drawn("label label1 \"Coward Fugitive\"") && Drawn("label label2 \"Survive : 5\""));
		Run("click 150 265");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(StageManager.StageMode);

		// a second boot within the test; the data folder and its file stay
		Boot();
		Run("wait 1.2", "click 650 265", "wait 0.1");
		Assert.Equal("Ranking", Application.loadedLevelName);
		Assert.False(StageManager.StageMode);
	}

	[Fact]
	public void BriefingCoversTheStageUntilAClick() {
		Stage();
		Assert.True(Drawn("texture Fade") && Drawn("texture Stage1"));
		Assert.False(Object("ShootButton").activeSelf);
		Run("click 400 240", "wait 0.02");
		Assert.False(Drawn("texture Stage1"));
		Assert.True(Object("ShootButton").activeSelf && Drawn("button cameraButton") && Drawn("texture Gauge"));
	}

	[Fact]
	public void DragTurnsTheCharacterInFrontAndTopView() {
		Stage();
		// a 150 pixel horizontal drag turns 10 degrees in front view
		Run("drag 100 200 250 200");
		Assert.Equal(10, Turn(), 3);
		// the briefing click, then the view button for top view, where a 150 pixel vertical drag
		// adds another 10
		Run("click 400 240", "click 80 60", "drag 100 50 100 200");
		Assert.Equal(20, Turn(), 3);
	}

	[Fact]
	public void HeldArrowsTurnTheCharacterAQuarterDegreeAFrame() {
		Stage();
		Run("hold right 0.5");
		// 6.25 is 25 quarter-degree steps; holding left twice as long takes 12.5 off, reaching
		// -6.25, read as 353.75
		Assert.Equal(6.25, Turn(), 3);
		Run("hold left 1");
		Assert.Equal(353.75, Turn(), 3);
	}

	[Fact]
	public void ViewButtonCyclesFrontTopAndQuarterCameras() {
		Stage();
		Run("click 400 240");
		foreach (string camera in new[] { "TopV", "QuaterV", "mainC" }) {
			Run("click 80 60", "wait 0.02");
			Assert.Equal(camera, Player.Front());
		}
		// three clicks bring the view back to the front camera
		Assert.Equal(3, CameraController.viewCount);
	}

	[Fact]
	public void ShootTakesThePowerFromTheGaugeOnItsWayBack() {
		Stage();
		Run("click 400 240", "wait 1.3", "press ShootButton");
		// expected share from the level time of the frame before: with a level time of 1.42 and a
		// frame of 0.02 the share is 0.6 and the power 5 + 12 * 0.6 = 12.2
		float share = 2 - (Time.timeSinceLevelLoad - Time.deltaTime);
		Assert.Equal(5 + 12 * share, GUIManager.power, 3);
		Assert.Equal(1.19175f, GUIManager.HeightAngle, 4);
		Assert.Contains("AniStart", output.ToString());
	}

	[Fact]
	public void ThrowSendsTheHeadAlongTheAimAndTheCamerasFollow() {
		Stage();
		Run("click 400 240", "hold right 0.4", "press ShootButton", "wait 0.6");
		Assert.Equal("throwingC", Player.Front());
		Assert.True(Animated("chara", "isPlay"));
		Run("wait 0.9");
		Assert.False(Object("Bip001 HeadNub").activeSelf);
		Assert.Equal(Object("Bip001 HeadNub").transform.position.ToString(), Object("Head1(Clone)").transform.position.ToString());
		Vector3 v = Object("HeadPos").GetComponent<Rigidbody>().velocity;
		// the horizontal part of the throw speed when the aim rises HeightAngle per unit ahead;
		// 0.4 s of right arrow is 20 quarter degrees, so 5 degrees splits it between x and z
		float ahead = GUIManager.power / Mathf.Sqrt(1 + GUIManager.HeightAngle * GUIManager.HeightAngle);
		Assert.Equal(ahead * Mathf.Sin(5 * Mathf.PI / 180), v.x, 3);
		Assert.Equal(ahead * Mathf.Cos(5 * Mathf.PI / 180), v.z, 3);
		Run("wait 0.8");
		Assert.Equal("headC", Player.Front());
	}

	[Fact]
	public void HeadBouncesOnEachPlatformAndLandsAfterASecondAtRest() {
		Stage();
		Throw();
		// 0.9 s after coming to rest the body has not yet flown
		Run("hit HeadPos castle(Clone)", "rest HeadPos", "wait 0.9");
		Assert.Contains("play once Bounce on SoundEffectManager", output.ToString());
		Assert.False(Animated("chara", "isFly"));
		Run("wait 0.2");
		Assert.True(Animated("chara", "isFly"));

		Until(() => Application.loadedLevelName == "Stage2");
		Throw();
		Run("hit HeadPos ice(Clone)");
		// the ice drags the head's spin down by setting angularDrag to 30
		Assert.Equal(30, Object("HeadPos").GetComponent<Rigidbody>().angularDrag);
		Run("rest HeadPos");
		Until(() => Application.loadedLevelName == "Stage3");
		Throw();
		Run("hit HeadPos pudding(Clone)", "wait 0.9");
		Assert.True(Animated("pudding(Clone)", "isColl"));
		Run("wait 0.1");
		Assert.False(Animated("pudding(Clone)", "isColl"));
	}

	[Fact]
	public void BodyFliesToTheHeadAndWakesWithItsHeadBack() {
		Stage();
		Throw();
		Run("rest HeadPos", "wait 1.1");
		Assert.True(Animated("chara", "isFly"));
		Until(() => GUIManager.isFadeOut);
		Run("wait 0.02");
		Assert.True(Drawn("texture Fade"));
		Vector3 head = Object("HeadPos").transform.position;
		Run("wait 0.5");
		Assert.Null(GameObject.Find("Head1(Clone)"));
		Assert.True(Object("Bip001 HeadNub").activeSelf);
		// compared as strings so the positions only have to match at printed precision
		Assert.Equal((head - new Vector3(0, 1, 0.4f)).ToString(), Object("chara").transform.position.ToString());
		Run("wait 1.5");
		Assert.True(Animated("chara", "isWake"));
	}

	[Fact]
	public void StageRunGoesCastleIceAndPuddingThenClear() {
		Stage();
		Transform castle = Object("castle(Clone)").transform;
		// castle straight ahead at z 7 up to 15, y rotation within 180 ± 30 allowing rounding
		Assert.True(castle.position.x == 0 && castle.position.y == -1 && castle.position.z >= 7 && castle.position.z < 15);
		Assert.InRange(castle.rotation.eulerAngles.y, 149.9f, 209.1f);
		Land();
		Assert.Equal("Stage2", Application.loadedLevelName);
		Transform ice = Object("ice(Clone)").transform;
		// ice lies 12 lower than the castle
		Assert.True(ice.position.x == 0 && ice.position.y == -13 && ice.position.z >= 7 && ice.position.z < 15);
		Land();
		Assert.Equal("Stage3", Application.loadedLevelName);
		Transform pudding = Object("pudding(Clone)").transform;
		Assert.True(pudding.position.x >= -7 && pudding.position.x < 8 && pudding.position.z >= 7 && pudding.position.z < 15);
		Land();
		Assert.Equal("Clear", Application.loadedLevelName);
	}

	[Fact]
	public void ClearsOkGoesBackToStartAndANewRunBeginsAtStage1() {
		Stage();
		Land();
		Land();
		Land();
		Assert.True(Drawn("label label \" Congratulation!!\""));
		Run("click 390 320");
		Assert.Equal("Start", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Single(Engine.objects, o => o.name == "BGMManager");
		Assert.Equal("StartBGM", GameObject.Find("BGMManager").audio.clip.name);
		Run("click 150 265");
		Land();
		Assert.Equal("Stage2", Application.loadedLevelName);
	}

	[Fact]
	public void RankingRunPlacesPlatformsAheadAndCountsLandings() {
		Ranking();
		// in a ranking run the first clone is the platform to land on
		GameObject goal = Engine.objects.Find(o => o.name.EndsWith("(Clone)"));
		Assert.Equal(0, StageManager.score);
		Assert.True(goal.transform.position.z >= 13);
		Vector3 chara = Object("chara").transform.position;
		Assert.Equal("(0.00, 0.00, 0.00)", chara.ToString());
		// the top camera sits 20 up and 10 ahead of the character
		Assert.Equal((chara + new Vector3(0, 20, 10)).ToString(), Object("TopV").transform.position.ToString());
		Land();
		Assert.Equal(1, StageManager.score);
		Assert.Null(Object("Base"));
		chara = Object("chara").transform.position;
		Assert.True(chara.x == goal.transform.position.x && chara.z == goal.transform.position.z);
		// after landing, the character stands over the goal and the newest platform is set more
		// than 12 ahead
		Assert.True(Engine.objects.Last(o => o.name.EndsWith("(Clone)")).transform.position.z > chara.z + 12);
		Assert.True(Drawn("label Score \"0 1\""));
	}

	[Fact]
	public void FallScreamsFadesToGameOverAndSavesABetterRankingScore() {
		Ranking();
		Land();
		Throw();
		Run("enter HeadPos GUIManager", "wait 3");
		Assert.Contains("play once Scream on SoundEffectManager", output.ToString());
		// fading to black: red zero, alpha above zero
		Assert.True(Drawn("texture Fade") && GUI.color.r == 0 && GUI.color.a > 0);
		Until(() => Application.loadedLevelName == "GameOver");
		// the ranking score of 1 beat the empty best and was saved
		Assert.Equal(1, BitConverter.ToInt32(File.ReadAllBytes(data + "/UserInformation.dat")));
		// back on Start, the menu reads the new best
		Run("click 650 400", "wait 0.02");
		Assert.True(Drawn("\"Totally-Incompetent\"") && Drawn("\"Survive : 1\""));
	}

	[Fact]
	public void RetryDropsTheManagersAndStartsAgain() {
		Stage();
		Land();
		Fall();
		GameObject music = GameObject.Find("BGMManager");
		Assert.Equal(1, StageManager.sceneNum);
		Run("click 650 400", "wait 0.02");
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.Equal(0, StageManager.sceneNum);
		// the old music object is gone and a new one plays the start music
		Assert.DoesNotContain(music, Engine.objects);
		Assert.Equal("StartBGM", GameObject.Find("BGMManager").audio.clip.name);
	}

	[Fact]
	public void ExitPopupOpensOnStartAndGameOverOnly() {
		Run("wait 1.1", "rclick");
		Assert.True(Drawn("label label \"Exit?\""));
		Run("click 470 270", "wait 0.02");
		Assert.False(Drawn("Exit?"));
		// on a stage esc does not open the popup
		Run("click 150 265", "wait 0.1", "esc");
		Assert.False(GUIManager.isPopUp);
		Fall();
		Run("esc", "click 330 270");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MusicAndSoundEffectsFollowTheScenes() {
		Run("wait 1.1");
		Assert.Equal("StartBGM", GameObject.Find("BGMManager").audio.clip.name);
		Assert.Equal("BabyCry", GameObject.Find("SoundEffectManager").audio.clip.name);
		Run("click 150 265", "wait 0.1");
		Assert.Equal("GameBGM", GameObject.Find("BGMManager").audio.clip.name);
		// game scenes leave the sound effect clip unset
		Assert.Null(GameObject.Find("SoundEffectManager").audio.clip);
		Fall();
		Assert.Equal("OverBGM", GameObject.Find("BGMManager").audio.clip.name);
		Assert.Equal("HelpMe", GameObject.Find("SoundEffectManager").audio.clip.name);
		Assert.Contains("play HelpMe on SoundEffectManager", output.ToString());
	}
}
