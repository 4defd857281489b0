// Test helper: each test is a new run of the example's player, from a clean engine.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Console.SetError(log);
		// The scripts' own statics, as a new run has them.
		gamePlay.exchange = gamePlay.EnemyArrest = gamePlay.EnemyAccident = false;
		gamePlay.dist = gamePlay.mapcount = 0;
		move.reach = move.Catch = false;
		Exchange.convert = false;
		Host.Start();
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Host.Do(command);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Get<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
}
