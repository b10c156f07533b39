using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads level 0, then reads host events from standard input, one a line: wait SECONDS, press X Y,
/// move X Y, release, screen W H, pause, resume, show, quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadLevel(0);
		Host.Step();
		Show();
		string strLine;
		while ((strLine = Console.ReadLine()) != null)
		{
			string[] vWords = strLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (vWords.Length == 0)
				continue;
			Console.WriteLine("> " + strLine.Trim());
			switch (vWords[0])
			{
			case "wait": Host.Run(Number(vWords, 1)); break;
			case "press": Host.Press(Number(vWords, 1), Number(vWords, 2)); break;
			case "move": Host.Move(Number(vWords, 1), Number(vWords, 2)); break;
			case "release": Host.Release(); break;
			case "screen": Host.SetScreen((int)Number(vWords, 1), (int)Number(vWords, 2)); Host.Step(); break;
			case "pause": Host.Pause(); break;
			case "resume": Host.Resume(); break;
			case "show": Show(); break;
			case "quit": Host.Quit(); return;
			default: Console.WriteLine("unknown event: " + vWords[0]); break;
			}
		}
		Host.Quit();
	}

	static float Number(string[] vWords, int nIndex)
	{
		return float.Parse(vWords[nIndex], CultureInfo.InvariantCulture);
	}

	static void Show()
	{
		foreach (TextMesh COText in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			Console.WriteLine("  " + COText.name + ": " + COText.text.Replace("\n", " "));
	}
}
