using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// each job played through the player's command runner, from a new start
public class PlayerTests {
	string data = Directory.CreateTempSubdirectory().FullName;
	StringWriter output = new StringWriter();

	public PlayerTests() {
		Console.SetOut(output);
		Boot();
	}

	// as a new process: the scripts' statics cleared, then scene 0
	void Boot() {
		foreach (Type t in typeof(StageManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Player.Start(data);
	}

	static void Run(params string[] lines) {
		foreach (string line in lines) Player.Do(line);
	}

	static bool Drawn(string part) {
		return GUI.drawn.Any(d => d.Contains(part));
	}

	[Fact]
	public void BootSetsTheScreenAndLoadsStartAfterOneSecond() {
		Run("wait 1");
		Assert.Equal(800, Screen.width);
		Assert.Equal(480, Screen.height);
		Assert.Equal("Dummy", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void StartMenuShowsTheBestScoreAndLoadsStageOrRanking() {
		File.WriteAllBytes(data + "/UserInformation.dat", BitConverter.GetBytes(5));
		Run("wait 1.2");
		Assert.True(Drawn("button StageButton") && Drawn("button RankingButton"));
		Assert.True(Drawn("label label1 \"Coward Fugitive\"") && Drawn("label label2 \"Survive : 5\""));
		Run("click 150 265");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(StageManager.StageMode);

		Boot();
		Run("wait 1.2", "click 650 265", "wait 0.1");
		Assert.Equal("Ranking", Application.loadedLevelName);
		Assert.False(StageManager.StageMode);
	}
}
