/*
 * Drives the GunSelection shop through clicks, waits and the Escape key and checks its prefs,
 * printed sounds and messages, and the screen line that OnGUI draws. Each test opens the scene
 * with its own prefs, written as space-separated key=value pairs. X reads a gun's slide position
 * along x.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
	static float X(string gun) => Find(gun).transform.position.x;

	[Fact]
	public void StartPlaysMusicEquipsTheFirstGunAndShowsItsPrice()
	{
		Open("GunSelection", "Cash=70");
		var printed = Run("wait 0.02");
		Assert.Contains("play music", printed);
		Assert.Contains("analytics: ChangeScreen", printed);
		Assert.Equal(2, Pref("GUN0"));
		// GUN0 of 2 marks the first gun as equipped; the buy test below shows 1 as owned.
		Assert.Equal("right_ | 70 | WEAPON: Pistol | BUY FOR: $0 | Play_ | selected_", Drawn);
		// One frame of AxisRotator with AngleY 1 turns the Rifle's yaw by 1.
		Assert.Equal(1, Find("Rifle").transform.localEulerAngles.y);
	}

	[Fact]
	public void MusicAndAnalyticsFollowTheirPrefs()
	{
		Open("GunSelection", "Music=0 SendAnalytics=1");
		var printed = Run("wait 0.02", "click 100 700");
		Assert.DoesNotContain("play music", printed);
		Assert.DoesNotContain("analytics", printed);
	}

	[Fact]
	public void ArrowsSlideTheGunsAndTheLabelsFollow()
	{
		Open("GunSelection");
		// The right arrow slides the Pistol from 0 to -20 over 2 seconds, so after 1 second it
		// stands at -10 while the Shotgun comes in from 20 to 0.
		Run("wait 0.02", "click 1167 400", "wait 1");
		Assert.Equal(-10, X("Pistol"), 3);
		Run("wait 1");
		Assert.Equal((-20, 0, 20), (X("Pistol"), X("Shotgun"), X("Rifle")));
		Run("click 1167 400", "wait 2");
		Assert.Equal((-20, -20, 0), (X("Pistol"), X("Shotgun"), X("Rifle")));
		// With the last gun shown, the right arrow is not drawn.
		Assert.DoesNotContain("right_", Drawn);
		Run("click 100 400", "wait 2");
		Assert.Equal((0, 20), (X("Shotgun"), X("Rifle")));
		Assert.Contains("left_ | right_ | 0 | WEAPON: Shotgun | BUY FOR: $500", Drawn);
	}

	[Fact]
	public void BuyEquipAndSelectedStepTheGunStateOrShowTheFadingFundsWarning()
	{
		Open("GunSelection", "Cash=600");
		var printed = Run("wait 0.02", "click 1167 400", "click 1100 700");
		// With Cash 600, buying the 500 Shotgun leaves 100 and marks GUN1 as owned.
		Assert.Equal((100, 1), (Pref("Cash"), Pref("GUN1")));
		Assert.Contains("play buy_sound", printed);
		Assert.Contains("analytics: ButtonPressed Buy", printed);
		printed = Run("click 1100 700");
		Assert.Equal(2, Pref("GUN1"));
		Assert.Contains("play eqp_sound", printed);
		Assert.Contains("analytics: ButtonPressed Equip", printed);
		Run("click 1100 700");
		Assert.Equal(1, Pref("GUN1"));
		// The Rifle costs 1500, more than the 100 left, so nothing is bought and the funds warning
		// appears.
		printed = Run("click 1167 400", "click 1100 700");
		Assert.Equal((100, 0), (Pref("Cash"), Pref("GUN2")));
		Assert.DoesNotContain("play", printed);
		Assert.EndsWith("ifunds@0.99", Drawn);
		Run("wait 1");
		// The warning's alpha falls by 0.3 each second: from 0.99 to 0.69 after 1 second, and
		// below zero, no longer drawn, 2.4 seconds later.
		Assert.EndsWith("ifunds@0.69", Drawn);
		Run("wait 2.4");
		Assert.DoesNotContain("ifunds", Drawn);
	}

	[Fact]
	public void PlayShowsTheLoadingScreenThenLoadsGamePlay()
	{
		Open("GunSelection");
		var printed = Run("wait 0.02", "click 100 700");
		Assert.Contains("banner: HideBanner", printed);
		Assert.Contains("analytics: ButtonPressed Let's Play", printed);
		Run("wait 1");
		Assert.Equal("BackgroundTexture | loading_Tex | group 25.6 | p1_progressBarFull", Drawn);
		Assert.Equal("GunSelection", Application.loadedLevelName);
		Run("wait 1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeHidesTheBannerThenAsksForMain()
	{
		Open("GunSelection");
		Assert.Contains("banner: HideBanner", Run("wait 0.02", "key Escape"));
		Run("wait 0.9");
		Assert.Null(Engine.missingLevel);
		// Main is asked for about a second after Escape; it is not registered, so Engine records
		// it as missing.
		Assert.Contains("level Main is not in this build", Run("wait 0.1"));
		Assert.Equal("Main", Engine.missingLevel);
	}

	[Fact]
	public void ButtonsScaleWithTheScreen()
	{
		// At 1920×1200, one and a half times 1280×800, a click at 1167 400 misses the right arrow,
		// while 1750 600 hits it.
		Open("GunSelection", "", 1920, 1200);
		Run("wait 0.02", "click 1167 400");
		Assert.Contains("WEAPON: Pistol", Drawn);
		Run("click 1750 600");
		Assert.Contains("WEAPON: Shotgun", Drawn);
	}

	[Fact]
	public void InterstitialShowsOncePerRun()
	{
		// adShown is static and outlives Open, so it is reset here; the second Open in the same
		// test shows no interstitial.
		heyzapCalling.adShown = false;
		Open("GunSelection");
		var printed = Run("wait 0.1");
		Assert.Contains("heyzap started for YOUR_HEYZAP_PUBLISHER_ID", printed);
		Assert.Single(Regex.Matches(printed, "interstitial shown"));
		Open("GunSelection");
		Assert.DoesNotContain("interstitial shown", Run("wait 0.1"));
	}
}
