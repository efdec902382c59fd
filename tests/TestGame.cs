// Starts the game as the host does, from a PlayerPrefs file the test writes, for the tests.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
	/// <summary>Loads _Main from a fresh PlayerPrefs file holding the given keys.</summary>
	public static void Start(params (string key, object value)[] prefs)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllLines(file, prefs.Select(p => (p.value is int ? "int" : p.value is float ? "float" : "string") + "\t" + p.key + "\t" + Convert.ToString(p.value, CultureInfo.InvariantCulture)));
		Debug.output = null;
		Host.Start(file);
	}

	public static string Run(string command) => Host.Execute(command);

	public static T Get<T>() where T : MonoBehaviour => (T)Host.Find(typeof(T).Name);

	/// <summary>A stored time the given seconds back, as the game stores dates.</summary>
	public static string Ago(double seconds) => DateTime.Now.AddSeconds(-seconds).ToBinary().ToString();
}
