/*
 * Drives the GamePlay scene with the host's input lines and checks camera look, aiming, auto fire
 * and spawning by reading Euler angles, trigger flags and tagged objects after each step. Each
 * test calls Open first, which gives it fresh prefs, output, timeScale and scene. Angles reads the
 * camera's angles as Vector3.ToString prints them, and Enemies counts scene objects tagged Enemy.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : SceneTest
{
	static string Angles => Find("Camera").transform.localEulerAngles.ToString();
	static int Enemies => GameObject.FindGameObjectsWithTag("Enemy").Length;

	[Fact]
	public void RightHalfTouchTurnsTheCameraWithinThePitchClamp()
	{
		Open("GamePlay");
		Run("touch 0 Began 1000 400 0 0");
		var look = Find("Camera").GetComponent<FPSMouseLook>();
		Assert.True(look.Fire_Btn_down && look.Fire_Btn);
		// A drag of (5, 10) turns yaw by 20 and pitch by -40, which is four times dx and minus
		// four times dy.
		Run("touch 0 Moved 1000 410 5 10");
		Assert.Equal("(-40, 20, 0)", Angles);
		Assert.False(look.Fire_Btn_down);
		// Another -80 of pitch would reach -120, so the pitch is held at -80.
		Run("touch 0 Moved 1000 430 0 20");
		Assert.Equal("(-80, 20, 0)", Angles);
		// Going from the clamped -80, a dy of -30 adds 120 and gives 40.
		Run("touch 0 Moved 1000 400 0 -30");
		Assert.Equal("(40, 20, 0)", Angles);
	}

	[Fact]
	public void LeftHalfFreedAndSlowTimeTouchesDoNotTurn()
	{
		Open("GamePlay");
		Run("touch 1 Began 200 400 0 0", "touch 1 Moved 200 400 5 5");
		Run("touch 0 Began 1000 400 0 0", "touch 0 Canceled 1000 400 0 0", "touch 0 Moved 1000 400 5 5");
		Assert.False(Find("Camera").GetComponent<FPSMouseLook>().Fire_Btn);
		Time.timeScale = 0.001f;
		Run("touch 2 Began 1000 400 0 0", "touch 2 Moved 1000 400 5 5");
		Assert.Equal("(0, 0, 0)", Angles);
	}

	[Fact]
	public void AimingHalvesTheRateAndRecoilWaitsForTheNextDrag()
	{
		Open("GamePlay");
		Host.weapon.aimed = true;
		Run("touch 0 Began 1000 400 0 0", "touch 0 Moved 1000 400 5 0");
		// Aimed, a dx of 5 turns yaw by 10, half the unaimed 20.
		Assert.Equal("(0, 10, 0)", Angles);
		Find("Camera").components.OfType<FPSMouseLook>().Last().Recoil(100);
		Run("wait 0.02");
		Assert.Equal("(0, 10, 0)", Angles);
		Run("touch 0 Moved 1000 400 0 0");
		// The recoil shows only on the next Moved touch, even one with zero delta, and it lands at
		// the -80 pitch limit.
		Assert.Equal("(-80, 10, 0)", Angles);
	}

	[Fact]
	public void AutoFireHoldsAndPressesEveryPointFourSecondsOnlyWhileAnEnemyIsInRange()
	{
		Open("GamePlay");
		Host.sights.weapon_.SelectedWeapon = null;
		Run("wait 0.02");
		Host.sights.weapon_.SelectedWeapon = Host.weapon;
		var presses = 0;
		// 100 frames are 2 seconds, and 5 presses in them make one press every 0.4 seconds while
		// the trigger stays held.
		for (var frame = 0; frame < 100; frame++)
		{
			Run("wait 0.02");
			Assert.True(Host.weapon.Fire_Btn);
			presses += Host.weapon.Fire_Btn_down ? 1 : 0;
		}
		Assert.Equal(5, presses);
		// A dx of 22.5 turns yaw by 90, taking the enemy ahead out of the line of sight; turning
		// back by -22.5 holds the trigger again.
		Run("touch 0 Began 1000 400 0 0", "touch 0 Moved 1000 400 22.5 0");
		Assert.False(Host.weapon.Fire_Btn || Host.weapon.Fire_Btn_down);
		Run("touch 0 Moved 1000 400 -22.5 0");
		Assert.True(Host.weapon.Fire_Btn);
		// The untagged crate at z 5 is nearer than the enemy at z 10, so the sights report it and
		// the weapon stops firing.
		var crate = new GameObject("Crate");
		crate.AddComponent<Collider>();
		crate.transform.position = new Vector3(0, 0, 5);
		Run("wait 0.02");
		Assert.False(Host.weapon.Fire_Btn);
		Assert.Equal("Crate", Host.sights.st_);
		Engine.scene.Remove(crate);
		GameObject.FindWithTag("Enemy").transform.position = new Vector3(0, 0, 1002);
		Run("wait 0.02");
		Assert.False(Host.weapon.Fire_Btn);
	}

	[Fact]
	public void SpawnerCyclesPrefabsAndPointsEveryDelayWhileFewerThanTwelve()
	{
		Open("GamePlay");
		Run("wait 0.02");
		Assert.Equal(new Vector3(0, 0, 10), GameObject.FindWithTag("Enemy").transform.position);
		Run("wait 5.1", "wait 5");
		Assert.Equal(["Walker(Clone) at (-10, 0, 10)", "Runner(Clone) at (10, 0, 10)"],
			Engine.scene.Skip(7).Select(o => o.name + " at " + o.transform.position));
		var spawner = Find("Spawner").GetComponent<ZpmbieSpawnPoint>();
		// The first enemy, two spawned ones and nine instantiated ones make 12, and the wait of 10
		// adds none.
		for (var i = 0; i < 9; i++) UnityEngine.Object.Instantiate(spawner.obj[0], new Vector3(50, 0, 0), default);
		Run("wait 10");
		Assert.Equal(12, Enemies);
		Engine.scene.Remove(GameObject.FindWithTag("Enemy"));
		Run("wait 0.02");
		Assert.Equal(12, Enemies);
	}
}
