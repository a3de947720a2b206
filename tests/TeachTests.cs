/*
 * Walks through teach mode. The guidance test acts as a player: it answers dialogs, taps marked
 * blocks and presses the next idle button until the finished state, recording each dialog and
 * lesson title it sees. The other tests start from a solved cube, call GameCenter's orientation,
 * counting and stage methods directly through Play, and check the fields and marks these set.
 * SolvedTopKnown does that setup, fixing the orientation first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TeachTests
{
	static int Dialog()
	{
		// dialogState is static, so it is read with a null target; a value above 0 means a dialog
		// is open.
		return (int)typeof(GameCenter).GetField("dialogState", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
	}

	[Fact]
	public void GuidanceLeadsFromAScrambledCubeToTheFinishedScreen()
	{
		using (Play play = new Play())
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			play.Press(31);
			Assert.False(Play.Solved());
			Assert.Contains(GameData.system[0], play.Drawn());
			play.Press(34);
			HashSet<int> dialogs = new HashSet<int>();
			HashSet<string> titles = new HashSet<string>();
			// A player: Done on a dialog, a marked block in the pick state, else OK, Next or Continue.
			for (int presses = 0; !play.game.giZRxx(9); presses++)
			{
				// 400 presses bound the walk, so a loop in the guidance fails the test instead of
				// hanging.
				Assert.True(presses < 400);
				play.Settle();
				titles.UnionWith(play.Drawn().Where(s => s.StartsWith("教学内容：")));
				if (Dialog() > 0)
				{
					// Add must succeed, so no dialog may be shown twice in one walk.
					Assert.True(dialogs.Add(Dialog()));
					play.Press(49);
				}
				else if (play.game.giZRxx(6))
				{
					Assert.Contains(GameData.system[1], play.Drawn());
					GameCube[] cubes = play.Get<GameCube[]>("cubes");
					// At least one marked block must be tappable where the camera sees it, and
					// after the tap a step count is drawn.
					Assert.Contains(cubes, c => c.isState(GameCube.STATE_MARK) && play.TapBlock(c));
					Assert.Contains(play.Drawn(), s => s.StartsWith("步数："));
				}
				else
				{
					play.Press(new[] { 43, 39, 46 }.First(id => play.Button(id).GetState(Button.IDLE)));
				}
			}
			play.Frame();
			Assert.True(Play.Solved());
			Assert.Contains(GameData.system[2], play.Drawn());
			// Exactly dialogs 101 to 104 and 107 appear, along with five distinct lesson titles.
			Assert.Equal(new[] { 101, 102, 103, 104, 107 }, dialogs.OrderBy(d => d));
			Assert.Equal(5, titles.Count);

			// Pressing 42 on the finished screen scrambles the cube again, and giZRxx(4) then
			// holds.
			play.Press(42);
			Assert.False(Play.Solved());
			Assert.True(play.game.giZRxx(4));
		}
	}

	[Fact]
	public void AMovedBlinkingButtonPulsesAtItsNewPlace()
	{
		using (Play play = new Play())
		{
			play.Press(31);
			play.Press(34);
			play.Settle();
			Assert.True(play.Button(43).GetState(Button.IDLE));
			// The button is moved after layout. The drawn rect must stay centred on 200, 300 both
			// idle and pulsing, so the pulse grows around the new centre.
			play.Button(43).SetPosition(200, 300);
			Rect[] rects = new Rect[2];
			// Count 0 draws the idle rect, count 180 (step 18 of the cycle) the enlarged pulse.
			foreach (int i in new[] { 0, 1 })
			{
				Button.g_iBlinkTime = 180 * i;
				play.Frame();
				rects[i] = GUI.drawn.Last(r => r.texture == "img_ok").rect;
				Assert.Equal(200f, rects[i].x + rects[i].width / 2, 3);
				Assert.Equal(300f, rects[i].y + rects[i].height / 2, 3);
			}
			Assert.True(rects[1].width > rects[0].width);
		}
	}

	static Play SolvedTopKnown()
	{
		Play play = new Play();
		play.Press(31);
		play.Call("resetCube");
		// A solved cube scores 9 in one orientation, which fixes the target ids.
		play.Call("findTopOrientation");
		Assert.True(GameCenter.j06YF_b);
		return play;
	}

	[Fact]
	public void SwitchOrientationCyclesOnlyTheBestScoredAngles()
	{
		// Tries seeds until a scramble reaches the pick state with button 41 idle, so the test
		// runs on a cube where switching is offered.
		for (int seed = 1; ; seed++)
		{
			using (Play play = new Play(seed: seed))
			{
				play.Press(31);
				play.Press(34);
				play.Settle();
				if (!play.game.giZRxx(6) || !play.Button(41).GetState(Button.IDLE))
				{
					continue;
				}
				int[] matches = play.Get<int[]>("orientationMatches");
				int before = play.Get<int>("orientation");
				play.Press(41);
				int after = play.Get<int>("orientation");
				Assert.NotEqual(before, after);
				Assert.Equal(matches.Max(), matches[after]);
				// The angles skipped on the way from before to after, stepping up modulo 4, must
				// all score below the best. With before 1 and after 3, (3 - 1 + 3) % 4 = 1, so
				// only angle 2 is checked.
				Assert.True(Enumerable.Range(1, (after - before + 3) % 4).All(k => matches[(before + k) % 4] < matches.Max()));
				// The marks follow: a top block is marked unless it sits right for the new angle.
				GameCube[] cubes = play.Get<GameCube[]>("cubes");
				for (int i = 0; i < 9; i++)
				{
					// slot is where top index i lands for the new angle. The block there is marked
					// unless it holds id i and r0hzyT[0][slot] is 0.
					int slot = (int)play.Call("rotateIndexTimes", i, after);
					Assert.Equal(cubes[slot].getID() != i || GameCenter.r0hzyT[0][slot] != 0, cubes[slot].isState(GameCube.STATE_MARK));
				}
				return;
			}
		}
	}

	[Fact]
	public void CountFinishedCountsTheTopAndTheMiddleLayer()
	{
		using (Play play = SolvedTopKnown())
		{
			// A solved cube counts 9 for the top layer and 18 with the middle layer.
			Assert.Equal(9, play.Call("countFinished", 1));
			Assert.Equal(18, play.Call("countFinished", 2));
			// Turn (2, 0) drops the top count to 6 and marks indices 0, 3 and 6, one column of the
			// 3 by 3 top.
			play.Call("applyTurn", 2, 0, true);
			Assert.Equal(6, play.Call("countFinished", 1));
			GameCube[] cubes = play.Get<GameCube[]>("cubes");
			Assert.Equal(new[] { 0, 3, 6 }, Enumerable.Range(0, 9).Where(i => cubes[i].isState(GameCube.STATE_MARK)));
			play.Call("resetCube");
			// After a reset, turn (0, 2) leaves the two-layer count at 9.
			play.Call("applyTurn", 0, 2, true);
			Assert.Equal(9, play.Call("countFinished", 2));
		}
	}

	[Fact]
	public void StageChecksPassASolvedCubeAndGuideAnOpenOne()
	{
		using (Play play = SolvedTopKnown())
		{
			// White down, as stage 1 leaves it: stages 2 to 5 all find their work done.
			play.Call("applyTurn", 3, 3, true);
			play.Call("applyTurn", 3, 3, true);
			GameCenter.VKEWm8 = 2;
			play.Call("nextTeachStep");
			Assert.True(play.game.giZRxx(9));
			Assert.Contains("umeng: FinishTeach", play.reports);
		}
		using (Play play = SolvedTopKnown())
		{
			play.Call("applyTurn", 3, 3, true);
			play.Call("applyTurn", 3, 3, true);
			// A turned top keeps its yellow edges, but no corner is in place: turn the top first.
			play.Call("applyTurn", 0, 0, true);
			GameCenter.VKEWm8 = 2;
			play.Call("nextTeachStep");
			// Instead of finishing, the check advances VKEWm8 to 3 and starts a single guided step
			// with cue 3 and content 4.
			Assert.Equal(3, GameCenter.VKEWm8);
			Assert.True(play.game.giZRxx(7));
			Assert.Equal(1, play.Get<int>("stepCount"));
			Assert.Equal(new[] { 3, 4 }, new[] { play.Get<int>("cueId"), play.Get<int>("cueContent") });
		}
	}
}
