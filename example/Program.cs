// The host: builds the scene, runs frames in real time at Application.targetFrameRate and takes
// commands on standard input. After each command it prints the screen: every texture and label
// drawn, and the cube's three visible faces. Sounds, ad calls and analytics print as they happen.
//   dotnet run --project example -- [WIDTH HEIGHT]
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using com.zalravio.ltpciod;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One clock shared by the frame pacing and the wait command; last holds the clock time of the
	/// previous frame in seconds, and it stays 0 until the first frame has run.
	/// </summary>
	static Stopwatch clock = Stopwatch.StartNew();
	static double last;

	static void Main(string[] args)
	{
		// The size is read only when both numbers are given, so a single argument is ignored and
		// the screen stays 640x1136.
		int width = args.Length > 1 ? int.Parse(args[0]) : 640;
		int height = args.Length > 1 ? int.Parse(args[1]) : 1136;
		Engine.Reported += Console.WriteLine;
		GameCenter game = Scene.Build(width, height);
		BlockingCollection<string> commands = new BlockingCollection<string>();
		// End of input queues quit, so a piped command file ends the run cleanly; the thread is a
		// background thread so that it never keeps the process alive.
		new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				commands.Add(line);
			}
			commands.Add("quit");
		}) { IsBackground = true }.Start();

		Frame();
		while (true)
		{
			string command;
			// With no command waiting a frame runs, so the game keeps moving in real time between
			// commands.
			if (!commands.TryTake(out command))
			{
				Frame();
				continue;
			}
			string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + command);
			// Every word is parsed as a number and a word that is not one gives 0, so n[1] is the
			// first argument and n[0] belongs to the command word.
			float[] n = Array.ConvertAll(words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f);
			switch (words[0])
			{
			case "click":
				// Press and Release each run their own frame, so the button goes down in one frame
				// and up in the next, and GetMouseButtonDown and GetMouseButtonUp each see a
				// single edge.
				Press(n[1], n[2]);
				Release();
				break;
			case "drag":
				Press(n[1], n[2]);
				// Ten frames along a straight line, with i = 10 landing exactly on the end point:
				// drag 100 200 300 200 moves x by 20 a frame.
				for (int i = 1; i <= 10; i++)
				{
					Input.mousePosition = new Vector3(n[1] + (n[3] - n[1]) * i / 10, Screen.height - (n[2] + (n[4] - n[2]) * i / 10), 0);
					Frame();
				}
				Release();
				break;
			case "wait":
				double end = clock.Elapsed.TotalSeconds + n[1];
				while (clock.Elapsed.TotalSeconds < end)
				{
					Frame();
				}
				break;
			case "ad":
				if (!UnityPlayerActivity.currentActivity.clickBanner())
				{
					Console.WriteLine("no banner shown");
				}
				Frame();
				break;
			case "quit":
				Engine.Quit();
				return;
			default:
				Console.WriteLine("commands: click X Y | drag X1 Y1 X2 Y2 | wait SECONDS | ad | quit");
				// An unknown command only prints help, without printing the screen.
				continue;
			}
			Print(game);
		}
	}

	/// <summary>One frame, paced to the target frame rate, with the real time since the last one.</summary>
	static void Frame()
	{
		int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
		// Sleeps away what is left of the frame slot: at rate 60 with last = 1.0 and the clock at
		// 1.01, it sleeps about 0.0067 s.
		double wait = last + 1.0 / rate - clock.Elapsed.TotalSeconds;
		if (wait > 0)
		{
			Thread.Sleep(TimeSpan.FromSeconds(wait));
		}
		double now = clock.Elapsed.TotalSeconds;
		// The first frame gets the nominal 1/rate, because last is still 0; after that each frame
		// gets the real time since the previous one, which can exceed 1/rate.
		Engine.Frame((float)(last == 0 ? 1.0 / rate : now - last));
		last = now;
	}

	static void Press(float x, float y)
	{
		// Commands count y from the top, while Input counts from the bottom: y 100 on a 1136-high
		// screen becomes 1036.
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.mouseHeld = true;
		Frame();
	}

	static void Release()
	{
		Input.mouseHeld = false;
		Frame();
	}

	static void Print(GameCenter game)
	{
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + ":");
		foreach (GUI.Record r in GUI.drawn)
		{
			// The centre is in the same top-left coordinates as the commands, so click at the
			// centre hits the drawn item.
			string where = string.Format(CultureInfo.InvariantCulture, " at {0:0},{1:0} size {2:0}x{3:0} centre {4:0},{5:0}", r.rect.x, r.rect.y, r.rect.width, r.rect.height, r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2);
			string tint = r.color == Color.white ? string.Empty : string.Format(CultureInfo.InvariantCulture, " colour {0:0.##},{1:0.##},{2:0.##},{3:0.##}", r.color.r, r.color.g, r.color.b, r.color.a);
			Console.WriteLine(r.texture != null ? "  texture " + r.texture + where + tint : "  label \"" + r.text + "\"" + where + tint);
		}
		string[] titles = { "+x face (rows y 1..-1, columns z -1..1)", "+y face (rows x -1..1, columns z -1..1)", "+z face (rows y 1..-1, columns x 1..-1)" };
		for (int axis = 0; axis < 3; axis++)
		{
			string[,] grid = Scene.Face(game, axis);
			// A point 1.5 along the axis is the middle of that face, and its y is flipped to
			// top-left coordinates so it can be clicked.
			Vector3 centre = Camera.main.WorldToScreenPoint(new Vector3(axis == 0 ? 1.5f : 0, axis == 1 ? 1.5f : 0, axis == 2 ? 1.5f : 0));
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}, centre on screen {1:0},{2:0}:", titles[axis], centre.x, Screen.height - centre.y));
			for (int row = 0; row < 3; row++)
			{
				Console.WriteLine(string.Format("    {0,-8}{1,-8}{2}", grid[row, 0], grid[row, 1], grid[row, 2]));
			}
		}
	}
}
