/*
 * saves the current score as the best and reads it back with its title from the folder in
 * Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests {

	static void SaveAndLoad(int score) {
		StageManager.score = score;
		new ScoreSave().SaveUserInfo();
		new ScoreLoad().LoadUserInfo();
	}

	[Fact]
	public void BestScoreFileIsWrittenWhenMissingOrBeatenAndNeverLowered() {
		// a fresh folder has no score file, so loading gives 0; 3 then saves, 1 leaves 3, 14 beats
		// it
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		new ScoreLoad().LoadUserInfo();
		Assert.Equal(0, ScoreLoad.userScore);
		Assert.Equal("Totally-Incompetent", ScoreLoad.userTitle);

		SaveAndLoad(3);
		Assert.Equal(3, ScoreLoad.userScore);
		Assert.Equal("Dumbhead", ScoreLoad.userTitle);
		SaveAndLoad(1);
		Assert.Equal(3, ScoreLoad.userScore);
		SaveAndLoad(14);
		Assert.Equal("God Slayer", ScoreLoad.userTitle);
	}
}
