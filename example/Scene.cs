// The host's part: what the Unity scene and the "cube" prefab would hold, built in code (no scene
// files). Blank placeholder textures are named after their GameData fields.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	// Texture sizes, chosen so that no two buttons overlap; every other texture is 200x80.
	static Dictionary<string, int[]> sizes = new Dictionary<string, int[]>
	{
		{ "img_bg", new[] { 640, 1136 } }, { "img_name", new[] { 640, 200 } }, { "img_nameDown", new[] { 640, 160 } },
		{ "img_free", new[] { 300, 90 } }, { "img_teach", new[] { 300, 90 } }, { "img_show", new[] { 300, 90 } },
		{ "img_paper", new[] { 600, 300 } }, { "img_dialog", new[] { 560, 400 } }, { "img_exit", new[] { 80, 80 } },
		{ "img_soundOn", new[] { 80, 80 } }, { "img_soundOff", new[] { 80, 80 } }, { "img_restore", new[] { 150, 80 } },
		{ "img_continuation", new[] { 150, 80 } }, { "img_next", new[] { 150, 80 } }, { "img_pass", new[] { 150, 80 } },
		{ "img_ok", new[] { 150, 80 } }, { "img_continue", new[] { 150, 80 } }, { "img_openVanish", new[] { 150, 80 } },
		{ "img_closeVanish", new[] { 150, 80 } }, { "img_freeBack", new[] { 150, 80 } }, { "img_freeNext", new[] { 150, 80 } },
		{ "img_showClear", new[] { 250, 100 } }, { "img_showOk", new[] { 250, 100 } },
	};

	static Dictionary<string, Color> colours = new Dictionary<string, Color>
	{
		{ "white", new Color(1, 1, 1) }, { "yellow", new Color(1, 1, 0) }, { "green", new Color(0, 0.6f, 0) },
		{ "blue", new Color(0, 0, 1) }, { "orange", new Color(1, 0.5f, 0) }, { "red", new Color(1, 0, 0) },
		{ "black", new Color(0, 0, 0) }, { "mark", Color.yellow }, { "vanish", new Color(1, 1, 1, 0.2f) },
		{ "choose", new Color(0, 1, 1) }, { "target", new Color(1, 0, 1) },
	};

	/// <summary>Builds the scene on a screen of the given size and returns its GameCenter.</summary>
	public static GameCenter Build(int width, int height)
	{
		Engine.Reset();
		Screen.width = width;
		Screen.height = height;

		// Orthographic, looking at the origin from the +x,+y,+z side; GameCamera awakes first.
		GameObject camera = new GameObject("Main Camera");
		camera.transform.localPosition = new Vector3(4, 4, 4);
		camera.transform.localEulerAngles = new Vector3(35.26439f, 225f, 0f);
		camera.AddComponent<Camera>().orthographicSize = 7f;
		camera.AddComponent<GameCamera>();

		GameObject rubikCube = new GameObject("rubikCube");

		GameObject cube = new GameObject("cube");
		cube.AddComponent<BoxCollider>();
		cube.AddComponent<GameCube>();
		string[] faces = { "u", "d", "l", "r", "f", "b" };
		Vector3[] offsets = { Vector3.up, Vector3.down, Vector3.back, Vector3.forward, Vector3.left, Vector3.right };
		for (int i = 0; i < 6; i++)
		{
			AddPart(cube, faces[i], offsets[i] * 0.5f);
			AddPart(cube, "p_" + faces[i], offsets[i] * 0.55f);
		}
		AddPart(cube, "body", Vector3.zero);
		Resources.Add("cube", cube);

		GameObject center = new GameObject("GameCenter");
		GameData data = center.AddComponent<GameData>();
		foreach (FieldInfo field in typeof(GameData).GetFields())
		{
			if (field.FieldType == typeof(Texture))
			{
				int[] size;
				if (!sizes.TryGetValue(field.Name, out size))
				{
					size = field.Name.StartsWith("img_change") ? new[] { 400, 400 } : field.Name.Length <= 6 ? new[] { 250, 250 } : new[] { 200, 80 };
				}
				field.SetValue(data, new Texture(field.Name, size[0], size[1]));
			}
		}
		center.AddComponent<AudioSource>();
		GameCenter game = center.AddComponent<GameCenter>();
		game.rubikCube = rubikCube;
		foreach (FieldInfo field in typeof(GameCenter).GetFields())
		{
			if (field.FieldType == typeof(Material))
			{
				string name = field.Name.Substring(4);
				field.SetValue(game, new Material(name, colours[name.Replace("p_", string.Empty)]));
			}
		}
		game.gSkin = new GUISkin();
		return game;
	}

	static void AddPart(GameObject cube, string name, Vector3 offset)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = cube.transform;
		part.transform.localPosition = offset;
		part.AddComponent<Renderer>();
	}

	/// <summary>
	/// The material names on one visible face (axis 0 +x, 1 +y, 2 +z), row by row: rows run down
	/// the face from its top edge on screen, or for +y from the back (x -1 first).
	/// </summary>
	public static string[,] Face(GameCenter game, int axis)
	{
		string[,] grid = new string[3, 3];
		Transform root = game.rubikCube.transform;
		for (int c = 0; c < root.childCount; c++)
		{
			Transform block = root.GetChild(c);
			for (int k = 0; k < block.childCount; k++)
			{
				Transform part = block.GetChild(k);
				Vector3 p = part.position;
				if (part.gameObject.name.Length != 1 || System.Math.Abs(p[axis] - 1.5f) > 0.01f)
				{
					continue;
				}
				int row = axis == 1 ? Cell(p.x + 1) : Cell(1 - p.y);
				int column = axis == 2 ? Cell(1 - p.x) : Cell(p.z + 1);
				grid[row, column] = part.GetComponent<Renderer>().material.name;
			}
		}
		return grid;
	}

	static int Cell(float v)
	{
		return (int)System.Math.Round(v);
	}
}
