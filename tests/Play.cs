using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Engine state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a level through the example's own commands, as a user would.</summary>
static class Play
{
	public static void Level(string name)
	{
		Levels.Register();
		// Script statics outlive a level, as in Unity; a new run starts them afresh.
		J3.GetEnemyList().Clear();
		J3.SetCurrentTarget(0);
		Cam.gameState = "mainMenu";
		Host.Load(name);
	}

	public static bool Run(string command) => Example.Command(command);

	/// <summary>What the game writes to standard output while it does the given work.</summary>
	public static string Log(System.Action work)
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		work();
		System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		return log.ToString();
	}
	public static GameObject Obj(string name) => Host.Named(name);
	public static int Count(string name) => Host.Live.Count(o => o.name == name);
	public static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	public static void Set(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
}
