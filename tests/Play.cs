using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the app through the example's host, with its own player-prefs file, recording what it
/// prints.
/// </summary>
public class Play : IDisposable {
	public List<string> printed = new List<string>();
	public string prefs = Path.GetTempFileName();

	public Play() {
		File.Delete(prefs);
		Engine.print = printed.Add;
	}

	public Play Start(int scene, RuntimePlatform platform = RuntimePlatform.Android, SystemLanguage language = SystemLanguage.English, int width = 1280) {
		printed.Clear();
		Host.Start(platform, scene, language, width, 800, prefs);
		return this;
	}

	public Play Input(string script) {
		Host.Play(script);
		return this;
	}

	public static T Find<T>(string name) where T : Component {
		GameObject o = GameObject.Find(name);
		return o == null ? null : o.GetComponent<T>();
	}

	public string Prefs() { return File.ReadAllText(prefs); }

	public void Dispose() { File.Delete(prefs); }
}
