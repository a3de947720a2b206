/*
 * Plays free mode through Play. StartFree opens it from the menu and waits for the scramble; the
 * tests then turn layers by buttons and drags and compare copies of r0hzyT with what undo, redo
 * and repeated presses give. AssertFacesShowModel checks that the three visible faces match
 * r0hzyT. History, the solved screen and the see-through mode are checked through GameCenter's own
 * methods.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeModeTests
{
	/// <summary>
	/// Indexed by the values r0hzyT holds, so value 0 is drawn white.
	/// </summary>
	static readonly string[] colours = { "white", "yellow", "green", "blue", "orange", "red" };

	/// <summary>The three faces on screen show what the sticker model holds.</summary>
	static void AssertFacesShowModel(Play play)
	{
		// Screen face axes 0, 1 and 2 show rows 5, 0 and 3 of r0hzyT. Sticker i sits at row i / 3,
		// column i % 3, so i = 5 is row 1, column 2.
		int[] faces = { 5, 0, 3 };
		for (int axis = 0; axis < 3; axis++)
		{
			string[,] grid = Scene.Face(play.game, axis);
			for (int i = 0; i < 9; i++)
			{
				Assert.Equal(colours[GameCenter.r0hzyT[faces[axis]][i]], grid[i / 3, i % 3]);
			}
		}
	}

	static Play StartFree()
	{
		Play play = new Play();
		play.Press(30);
		play.Press(34);
		play.Settle();
		return play;
	}

	[Fact]
	public void TurnByButtonAndDragThenUndoAndRedo()
	{
		using (Play play = StartFree())
		{
			Assert.False(Play.Solved());
			// 60 frames of 1/60 s make one second on the timer.
			play.Frame(60);
			Assert.Contains("计时：    1", play.Drawn());
			int[][] start = Play.Copy();
			play.reports.Clear();
			play.Press(0);
			play.Settle();
			Assert.Contains("sound", play.reports);
			Assert.NotEqual(start, GameCenter.r0hzyT);
			AssertFacesShowModel(play);
			int[][] afterButton = Play.Copy();

			// Dragging the top face's back-left column toward +x turns it as button 12 does.
			play.Drag(new Vector3(-1, 1.5f, -1), new Vector3(0.5f, 1.5f, -1));
			play.Settle();
			int[][] afterDrag = Play.Copy();
			Assert.NotEqual(afterButton, afterDrag);
			AssertFacesShowModel(play);
			// Undo restores the state left by the button turn. Pressing 12 then reproduces the
			// drag's state, so the drag and button 12 turn the same layer the same way.
			play.Press(35);
			play.Settle();
			Assert.Equal(afterButton, GameCenter.r0hzyT);
			play.Press(12);
			play.Settle();
			Assert.Equal(afterDrag, GameCenter.r0hzyT);

			// Two undos remove the button 12 turn and the first turn and disable undo. Redo then
			// reapplies button 0's turn, because recording 12 dropped the drag from the redo tail.
			play.Press(35);
			play.Settle();
			play.Press(35);
			play.Settle();
			Assert.Equal(start, GameCenter.r0hzyT);
			Assert.True(play.Button(35).GetState(Button.DISABLE));
			play.Press(36);
			play.Settle();
			Assert.Equal(afterButton, GameCenter.r0hzyT);
			AssertFacesShowModel(play);
		}
	}

	[Fact]
	public void SolvedMessageStopsTheTurnsAndRestartScramblesAgain()
	{
		using (Play play = StartFree())
		{
			// resetCube then buttons 0 and 4 leave the cube solved, so the solved message with its
			// time appears.
			play.Call("resetCube");
			play.Press(0);
			play.Settle();
			play.Press(4);
			play.Settle();
			Assert.Contains(play.Drawn(), s => s.StartsWith(GameData.dialog[5] + "用时"));
			Assert.DoesNotContain("img_change", play.Drawn());
			// Restart scrambles again, clears the message, resets the timer to 0 and brings back
			// img_change.
			play.Press(47);
			play.Frame();
			Assert.False(Play.Solved());
			Assert.DoesNotContain(play.Drawn(), s => s.StartsWith(GameData.dialog[5]));
			Assert.Contains("计时：    0", play.Drawn());
			Assert.Contains("img_change", play.Drawn());
		}
	}

	[Fact]
	public void DragsTurnTheLayerUnderThemAlsoAcrossAnEdge()
	{
		using (Play play = StartFree())
		{
			// On the +z face, down along the column at x = 1: the f/b axis, layer 2 (code 18).
			int[][] start = Play.Copy();
			play.Drag(new Vector3(1, 1, 1.5f), new Vector3(1, -0.5f, 1.5f));
			play.Settle();
			int[][] dragged = Play.Copy();
			play.Press(35);
			play.Settle();
			Assert.Equal(start, GameCenter.r0hzyT);
			play.Press(18);
			play.Settle();
			Assert.Equal(dragged, GameCenter.r0hzyT);

			// From the top face onto the +x face: the top is pulled toward +x, as by button 13.
			play.Drag(new Vector3(0, 1.5f, 0), new Vector3(1.5f, 0.8f, 0));
			play.Settle();
			dragged = Play.Copy();
			play.Press(35);
			play.Settle();
			play.Press(13);
			play.Settle();
			Assert.Equal(dragged, GameCenter.r0hzyT);
		}
	}

	[Fact]
	public void HistoryKeepsAThousandTurnsAndDropsTheRedoTail()
	{
		using (Play play = StartFree())
		{
			// Records 1001 turns with codes 0 to 23. Only 1000 can be undone, so the oldest turn
			// is dropped.
			for (int i = 0; i < 1001; i++)
			{
				play.Call("recordHistory", i % 24);
			}
			int undone = 0;
			while (play.Button(35).GetState(Button.IDLE))
			{
				play.Call("undo");
				undone++;
			}
			Assert.Equal(1000, undone);
			// After two redos, a new turn drops the remaining redo tail: redo is disabled and the
			// history holds 2 + 1 = 3 turns.
			play.Call("redo");
			play.Call("redo");
			play.Call("recordHistory", 5);
			Assert.True(play.Button(36).GetState(Button.DISABLE));
			Assert.Equal(3, play.Get<int>("historyCount"));
		}
	}

	[Fact]
	public void SeeThroughFollowsTheVanishLevel()
	{
		using (Play play = StartFree())
		{
			// After resetCube the level is 2; button 2 leaves it there, while buttons 1 and 8
			// lower it to 1 and then 0.
			play.Call("resetCube");
			Assert.Equal(2, play.Call("getVanishLevel"));
			play.Press(2);
			play.Settle();
			Assert.Equal(2, play.Call("getVanishLevel"));
			play.Press(1);
			play.Settle();
			Assert.Equal(1, play.Call("getVanishLevel"));
			play.Press(8);
			play.Settle();
			Assert.Equal(0, play.Call("getVanishLevel"));

			// Level 0: only the top layer keeps its coloured faces.
			play.Press(44);
			string[,] front = Scene.Face(play.game, 0);
			Assert.Equal("white", Scene.Face(play.game, 1)[1, 1]);
			Assert.NotEqual("vanish", front[0, 1]);
			Assert.Equal("vanish", front[1, 1]);
			Assert.Equal("vanish", front[2, 2]);
			// Turning see-through off again must restore every face to the model's colours.
			play.Press(44);
			Assert.False(play.game.AfQzvbc());
			AssertFacesShowModel(play);
		}
	}
}
