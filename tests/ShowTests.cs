/*
 * Exercises show mode. Moves are entered by buttons, shown as text, and played either step by step
 * or all at once. Expected rebuilds the same state silently, so the played cube can be compared
 * with it. Other tests cover the move codes, the sound switch and returning to the menu with
 * reports.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShowTests
{
	/// <summary>The sticker model after the show view and these turn codes, run silently.</summary>
	static int[][] Expected(Play play, params int[] codes)
	{
		play.Call("resetCube");
		play.Call("turnToShowView");
		foreach (int code in codes)
		{
			// code % 100 / 4 and code % 4 split a turn code into applyTurn's first two arguments.
			// The % 100 drops the 100 a double move adds, so 110 acts like 10, giving arguments 2
			// and 2.
			play.Call("applyTurn", code % 100 / 4, code % 4, true);
		}
		return Play.Copy();
	}

	[Fact]
	public void ShowModeTakesMovesAndPlaysThem()
	{
		using (Play play = new Play())
		{
			// Show mode opens with dialog[6]; 49 closes it, and 60, 70 and 74 enter F R' U2.
			play.Press(32);
			Assert.Contains(GameData.dialog[6], play.Drawn());
			play.Press(49);
			play.Press(60);
			play.Press(70);
			play.Press(74);
			Assert.Contains("演示：F R' U2 ", play.Drawn());
			// Clearing empties the move text and leaves play, button 85, disabled until moves are
			// entered again.
			play.Press(84);
			Assert.Contains("演示：", play.Drawn());
			Assert.True(play.Button(85).GetState(Button.DISABLE));
			play.Press(69);
			play.Press(74);
			play.Press(85);
			play.Settle();
			int[][] view = Play.Copy();

			// One step applies R and disables 38. Then 37 returns to the starting view, and 38
			// from there applies every move.
			play.Press(39);
			play.Settle();
			int[][] oneStep = Play.Copy();
			Assert.Contains("演示：R ", play.Drawn());
			Assert.True(play.Button(38).GetState(Button.DISABLE));
			play.Press(37);
			play.Settle();
			Assert.Equal(view, GameCenter.r0hzyT);
			play.Press(38);
			play.Settle();
			int[][] all = Play.Copy();
			Assert.Contains("演示：R U2 ", play.Drawn());
			play.Press(37);
			play.Settle();
			Assert.Equal(view, GameCenter.r0hzyT);

			Assert.Equal(Expected(play), view);
			Assert.Equal(Expected(play, 10), oneStep);
			// U2 turns the top twice.
			Assert.Equal(Expected(play, 10, 0, 0), all);

			// The first back press draws img_showOk, and the second leaves show mode.
			play.Press(40);
			Assert.Contains("img_showOk", play.Drawn());
			play.Press(40);
			Assert.True(play.game.giZRxx(1));
		}
	}

	[Fact]
	public void MovesStopAtFifteenAndEveryMoveHasItsCode()
	{
		using (Play play = new Play())
		{
			play.Press(32);
			play.Press(49);
			// 16 presses cycle through 60, 61 and 62. The sixteenth is refused, so the text holds
			// five F F' F2 groups.
			for (int i = 0; i < 16; i++)
			{
				play.Press(60 + i % 3);
			}
			Assert.Equal(15, play.Get<int>("showMoveCount"));
			Assert.Contains("演示：" + string.Concat(Enumerable.Repeat("F F' F2 ", 5)), play.Drawn());

			string[] names = play.Get<string[]>("moveNames");
			// Each move's code maps back to its index. Moves sit in groups: a prime comes right
			// after its plain move, and a double comes two after it, with a code 100 higher.
			for (int move = 0; move < 24; move++)
			{
				int code = (int)play.Call("toTurnCode", move);
				Assert.Equal(move, play.Call("toMoveIndex", code));
				// A move and its prime undo each other; a double move is its single move twice.
				if (names[move].Contains("'"))
				{
					play.Call("resetCube");
					play.Call("applyTurn", code / 4, code % 4, true);
					int before = (int)play.Call("toTurnCode", move - 1);
					play.Call("applyTurn", before / 4, before % 4, true);
					Assert.True(Play.Solved());
				}
				if (names[move].Contains("2"))
				{
					Assert.Equal(code - 100, play.Call("toTurnCode", move - 2));
				}
			}
		}
	}

	[Fact]
	public void SoundPlaysOnlyWhileOn()
	{
		using (Play play = new Play())
		{
			play.Press(30);
			play.Press(34);
			// After the first press of 90, turns make no sound report; a second press brings the
			// sound back.
			play.Press(90);
			Assert.Contains("img_soundOn", play.Drawn());
			play.reports.Clear();
			play.Press(0);
			play.Settle();
			Assert.DoesNotContain("sound", play.reports);
			play.Press(90);
			Assert.Contains("img_soundOff", play.Drawn());
			play.Press(0);
			play.Settle();
			Assert.Contains("sound", play.reports);
		}
	}

	[Fact]
	public void BackReturnsToTheMenuWithASolvedCubeAndReportsTheTurns()
	{
		using (Play play = new Play())
		{
			play.Press(30);
			play.Press(34);
			play.Press(0);
			play.Settle();
			// After one free turn and back, the cube is solved again and FreeTurnNum reports that
			// single turn.
			play.Press(40);
			Assert.True(play.game.giZRxx(1) && Play.Solved());
			Assert.Contains("umeng: FreeTurnNum 1", play.reports);

			play.Press(31);
			play.Press(3);
			play.Settle();
			play.Press(0);
			play.Settle();
			play.Press(34);
			play.Settle();
			play.Press(40);
			Assert.True(play.game.giZRxx(1) && Play.Solved());
			// Start sets the count to 0, and the guided steps are not the player's turns.
			Assert.Contains("umeng: TeachTurnNum 0", play.reports);

			// In show mode, after one played step, back is pressed twice before the menu is drawn
			// as at start-up.
			play.Press(32);
			play.Press(49);
			play.Press(60);
			play.Press(85);
			play.Press(39);
			play.Settle();
			play.Press(40);
			play.Press(40);
			Assert.True(play.game.giZRxx(1) && Play.Solved());
			Assert.Equal(new[] { "img_bg", "img_nameDown", "img_name", "img_free", "img_teach", "img_show" }, play.Drawn());
		}
	}
}
