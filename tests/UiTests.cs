using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests
{
	[Fact]
	public void ScorePopupsShowTheirSignRiseAndGo()
	{
		Player plane = Game.Start();
		ScoreFly[] popups = new[] { 50, -50, 0 }.Select(n =>
		{
			ScoreFly popup = ((GameObject)Object.Instantiate(plane.myScore, Vector3.zero, Quaternion.identity)).GetComponent<ScoreFly>();
			// The magnitude and the sign go in separately, so 0 is flagged as plus, yet the label
			// assertion below still expects plain "0" with no sign.
			popup.Scores = System.Math.Abs(n);
			popup.plus = n >= 0;
			return popup;
		}).ToArray();
		Game.Frames(30);
		Assert.Equal(new[] { "+50", "-50", "0" }, popups.Select(p => p.GetComponent<UILabel>().text));
		// After 30 frames the first popup should have risen to half its Speed, compared to zero
		// decimal places.
		Assert.Equal(popups[0].Speed * 0.5f, popups[0].transform.position.y, 0);
		// Each popup must destroy itself within 40 further frames.
		Assert.True(Game.Until(() => Game.Find<ScoreFly>() == null, 40));

		Object.Instantiate(plane.myScore, Vector3.zero, Quaternion.identity);
		Game.Frames(1);
		// A popup that is still alive must also be removed when the round is lost.
		NGameMenu.Instance.OnLost();
		Game.Frames(1);
		Assert.Null(Game.Find<ScoreFly>());
	}

	[Fact]
	public void SettingsAreReadFromTheAssetAndTheBannerLiftsTheMenu()
	{
		Game.Start();
		Assert.True(AppSettings.Banner);
		Assert.Equal("com.example.roadplane", AppSettings.Boundle);
		Assert.Equal(SystemLanguage.English, AppSettings.Language);
		Assert.Equal(1280, AppSettings.ScreenWidth);
		// The stored height is scaled, so 720 becomes 604.8.
		Assert.Equal(720 * 0.84f, AppSettings.ScreenHeight);
		BannerSetup banner = Game.Find<BannerSetup>();
		Assert.True(banner.menuWidget.gameObject.activeSelf);
		Assert.True(banner.bannerWidget.gameObject.activeSelf);
		Assert.Equal(115, banner.menuWidget.bottomAnchor.absolute);
		Assert.Equal(115, banner.userWidget.bottomAnchor.absolute);
		Assert.Equal(115, banner.bannerWidget.topAnchor.absolute);
	}

	[Fact]
	public void TheHpBarBlendsRedYellowAndGreenKeepingItsAlpha()
	{
		Player plane = Game.Start();
		UISprite sprite = Game.Find<UISliderColors>().sprite;
		sprite.color = new Color(1, 1, 1, 0.5f);
		Color Shown(float value)
		{
			plane.PlayerHpBar.value = value;
			Game.Frames(1);
			return sprite.color;
		}
		// Alpha stays 0.5 at every value, so the bar's alpha is kept from the sprite.
		Assert.Equal(new Color(0, 1, 0, 0.5f), Shown(1));
		Assert.Equal(new Color(1, 0.92f, 0.016f, 0.5f), Shown(0.5f));
		// At 0.25 the green and blue of the 0.5 colour are halved: 0.92 becomes 0.46 and 0.016
		// becomes 0.008.
		Assert.Equal(new Color(1, 0.46f, 0.008f, 0.5f), Shown(0.25f));
		Assert.Equal(new Color(1, 0, 0, 0.5f), Shown(0));
	}

	[Fact]
	public void TheCameraShakesThroughItsPhasesAndStops()
	{
		Game.Start();
		Game.Frames(1);
		CameraRotator rotator = Game.Find<CameraRotator>();
		// Euler angles come back in 0 to 360, so large values are folded to negative, e.g. 350
		// becomes -10.
		float Roll() { float z = rotator.transform.rotation.eulerAngles.z; return z > 180 ? z - 360 : z; }
		int vibrations = Handheld.vibrations;
		rotator.Rotate();
		Assert.Equal(vibrations + 1, Handheld.vibrations);
		List<float> rolls = new List<float>();
		for (int i = 0; i < 120; i++)
		{
			Game.Frames(1);
			rolls.Add(Roll());
		}
		Assert.True(rolls.Min() < -rotator.Angle);
		Assert.True(rolls.Max() > rotator.Angle);
		// The roll must swing past -Angle before it swings past +Angle.
		Assert.True(rolls.IndexOf(rolls.Min()) < rolls.IndexOf(rolls.Max()));
		Assert.InRange(rolls.Last(), -1, 1);
		// The roll at frame 61 already equals the final one, so the shake has settled by then.
		Assert.Equal(rolls[60], rolls.Last());
		Assert.Equal(15, rotator.transform.rotation.eulerAngles.x, 2);

		rotator.Rotate();
		Game.Frames(3);
		// A second shake starts again by rolling toward negative.
		Assert.True(Roll() < rolls.Last());
	}

	[Fact]
	public void TutorialFramesTurnWhileTheLevelIsPlayedUntilAKeyIsPressed()
	{
		Game.Start();
		Texture2D[] frames = Game.Find<PreviewLRTap>().Imgs;
		Game.Frames(80);
		List<Texture2D> shown = new List<Texture2D>();
		// Runs of the same texture collapse into one entry, leaving the order in which frames
		// changed.
		foreach (Texture2D frame in GUI.drawn) if (shown.Count == 0 || shown.Last() != frame) shown.Add(frame);
		Assert.Equal(new[] { frames[0], frames[1], frames[2], frames[0], frames[1] }, shown);
		int count = GUI.drawn.Count;
		Input.keys.Add(KeyCode.LeftArrow);
		Game.Frames(5);
		// Once an arrow key is pressed, no more tutorial frames are drawn.
		Assert.Equal(count, GUI.drawn.Count);

		Game.Start();
		NGameMenu.Instance.OnLost();
		Game.Frames(5);
		// After a loss, no tutorial frame is drawn at all.
		Assert.Empty(GUI.drawn);
	}
}
