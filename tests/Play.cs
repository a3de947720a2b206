// Drives the example's scene the way a player does: frames, taps and drags through the engine's
// input, so every press goes through GameCenter.Update and the game's own buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	public GameCenter game;
	public List<string> reports = new List<string>();

	/// <summary>Tests reach only the server stand-in they start, never a proxy of the machine's.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void NoOutsideProxy()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
		Environment.SetEnvironmentVariable("HTTP_PROXY", null);
	}

	public Play(int width = 640, int height = 1136, int seed = 1)
	{
		Engine.Reported += reports.Add;
		UnityEngine.Random.InitState(seed);
		game = Scene.Build(width, height);
		Frame();
	}

	public void Dispose()
	{
		Engine.Reported -= reports.Add;
	}

	public void Frame(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(1 / 60f);
		}
	}

	public void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.mouseHeld = true;
		Frame();
		Input.mouseHeld = false;
		Frame();
	}

	/// <summary>Taps the centre of the button with this ID, wherever the game placed it.</summary>
	public void Press(int id)
	{
		Vector2 p = Button(id).GetPosition();
		Tap(p.x, p.y);
	}

	/// <summary>A drag between two world points on the cube, in ten moves.</summary>
	public void Drag(Vector3 from, Vector3 to)
	{
		Vector3 a = Camera.main.WorldToScreenPoint(from);
		Vector3 b = Camera.main.WorldToScreenPoint(to);
		Input.mousePosition = a;
		Input.mouseHeld = true;
		for (int i = 0; i <= 10; i++)
		{
			Input.mousePosition = a + (b - a) * (i / 10f);
			Frame();
		}
		Input.mouseHeld = false;
		Frame();
	}

	/// <summary>Taps a block where the camera's ray reaches it first; false when it is hidden.</summary>
	public bool TapBlock(GameCube block)
	{
		foreach (Vector3 side in new[] { Vector3.up, Vector3.right, Vector3.forward })
		{
			Vector3 p = Camera.main.WorldToScreenPoint(block.transform.position + side * 0.45f);
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(p), out hit, 10f) && hit.collider.gameObject == block.gameObject)
			{
				Tap(p.x, Screen.height - p.y);
				return true;
			}
		}
		return false;
	}

	/// <summary>Runs frames until no turn is animating or replaying.</summary>
	public void Settle()
	{
		for (int i = 0; i < 2000 && (Get<int>("currentTurn") >= 0 || game.giZRxx(8) || Get<bool>("isAutoPlaying")); i++)
		{
			Frame();
		}
		Frame(2);
	}

	public Button Button(int id)
	{
		foreach (FieldInfo f in typeof(GameCenter).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (f.FieldType == typeof(ButtonManager))
			{
				Button b = (Button)typeof(ButtonManager).GetField("_header_button", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f.GetValue(game));
				for (; b != null; b = b.nextByButton)
				{
					if (b.ID == id)
					{
						return b;
					}
				}
			}
		}
		throw new ArgumentException("no button " + id);
	}

	public T Get<T>(string field)
	{
		return (T)typeof(GameCenter).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public).GetValue(game);
	}

	public object Call(string method, params object[] args)
	{
		return typeof(GameCenter).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(game, args);
	}

	public IEnumerable<string> Drawn()
	{
		return GUI.drawn.Select(r => r.texture ?? r.text);
	}

	public static bool Solved()
	{
		return GameCenter.r0hzyT.All(face => face.All(s => s == face[0]));
	}

	public static int[][] Copy()
	{
		return GameCenter.r0hzyT.Select(face => (int[])face.Clone()).ToArray();
	}
}
