using System.Collections.Generic;
using UnityEngine;

/// <summary>Drives the start's scenes the way the start does: its own commands, a line each.</summary>
public static class Play {
	/// <summary>A fresh start: no saved progress, the statics as a new run has them, Cover loaded and one frame run.</summary>
	public static void Fresh () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Host.quit = false;
		Host.keys.Clear();
		Host.axes.Clear();
		Host.acceleration = Vector3.zero;
		Application.isPlaying = true;
		PowerEngine.isDrifting = false;
		PowerEngine.driftdistance = 0;
		PowerEngine._speedupScale = 0;
		PowerEngine.LevelUpValue._myMaxSpeed = 0;
		PowerEngine.LevelUpValue._mySpeedUp = 0;
		PowerEngine.LevelUpValue._myMaxSteer = 0;
		PowerEngine.LevelUpValue._myMinSteer = 0;
		PowerEngine.LevelUpValue._myN2OValue = 0;
		GlobalVariate.IsPrefectRuning = false;
		GlobalVariate.iscollider = false;
		SmoothFollow.camerafeild = 70;
		Scenes.Start();
		Do("frames 1");
		gameMode.getInstance().readXml(1);
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public static string Do (params string[] lines) {
		List<string> said = new List<string>();
		foreach (string line in lines) {
			string reply = Commands.Run(line);
			if (reply != "") said.Add(reply);
		}
		return string.Join("\n", said);
	}

	/// <summary>From a fresh start to the race of the mode button (Button-ModeSpeed, -ModeTime, -ModeWeedOut, -ModeShift), before its countdown.</summary>
	public static void Race (string modeButton) {
		Fresh();
		Do("click Button-Start", "frames 1", "click " + modeButton, "scene playGame", "frames 1");
	}

	/// <summary>Past the countdown: driving and timing have started.</summary>
	public static void Go () { Do("frames 560"); }

	public static T Get<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
}
