/*
 * Checks the start-up menu, and how the scene scales to the screen width and zooms out on a taller
 * screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpDrawsTheMainMenu()
	{
		using (Play play = new Play())
		{
			Assert.Equal(new[] { "img_bg", "img_nameDown", "img_name", "img_free", "img_teach", "img_show" }, play.Drawn());
			play.Press(30);
			Assert.Contains(GameData.system[3], play.Drawn());
		}
	}

	[Fact]
	public void TallScreenScalesByWidthAndZoomsOut()
	{
		using (Play play = new Play(1080, 2160))
		{
			// 1080 / 640 gives a scale of 1.6875. The aspect 2160 / 1080 = 2 against the base 1136
			// / 640 = 1.775 enlarges the camera to about 7.887.
			Assert.Equal(1080 / 640f, GameCenter.kkU34wb);
			Assert.Equal(7f * (2f / 1.775f), Camera.main.orthographicSize, 4);
			// The free button keeps its place relative to the width.
			Assert.Equal(210 * 1080 / 640f, GUI.drawn.First(r => r.texture == "img_free").rect.width, 2);
		}
		// A new default-size scene puts the static scale back to 1.
		using (Play play = new Play())
		{
			Assert.Equal(1f, GameCenter.kkU34wb);
			Assert.Equal(7f, Camera.main.orthographicSize);
		}
	}
}
