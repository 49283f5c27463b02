using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A game started by the host, played with the commands a player types; no script may fail on the way.
public abstract class Play : IDisposable
{
	protected Host host;
	protected readonly StringWriter log = new StringWriter();

	protected Play(string scene = "MenuBegin", string prefs = null)
	{
		UnityEngine.Random.seed = 0; // the tests deal the same numbers on every run
		host = new Host(prefs, scene, log);
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) host.Run(c);
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static int Coins { get { return IAP_Controller.instance.GetCoins(); } }
	protected static int Ambrosia { get { return IAP_Controller.instance.GetAmbrosia(); } }

	// A player who has finished the tutorial and owns Fenrir.
	protected void FinishedTutorial()
	{
		Do("wait 5.5", "tap GUI_Options_Button", "tap GUI Text -Unlock_______________", "tap GUI_Options_Button");
	}

	// In the lightning run: reads `state` until an obstacle comes, swipes into its lane, then runs until the run ends.
	protected void RunIntoTheFirstObstacle(Func<bool> running)
	{
		Match obstacle = Match.Empty;
		for (int i = 0; i < 50 && !(obstacle = Regex.Match(host.State(), @"obstacles: \S+ x (\S+) ahead")).Success; i++) Do("wait 0.1");
		float lane = float.Parse(obstacle.Groups[1].Value);
		Do(lane < 0 ? "swipe left" : "swipe right");
		if (Math.Abs(lane) > 4f) Do(lane < 0 ? "swipe left" : "swipe right");
		for (int i = 0; i < 40 && running(); i++) Do("wait 0.5");
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
	}
}
