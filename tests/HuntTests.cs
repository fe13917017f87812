/*
 * Tests the GamePlay scene through the host's commands, judging each animal by the clip its
 * Animation plays, its position relative to the origin, BearCounter.killedBear and
 * GUI_Controller's mission flags. Most tests first call StartMission, then step time with "wait"
 * and act with "fire", "hit" and "near". Static state is shared, so each test reads values only
 * after the frames its own commands ran.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests : GameTest {
	/// <summary>
	/// These are the animals whose script has a number field, checked after 25 seconds of
	/// patrolling.
	/// </summary>
	static readonly string[] Patrollers = { "Stag_Controller", "TigerController3", "ZebraController_1", "PantherController1", "PantherRun", "BearWAlk" };

	// Fires, then hits each animal, the bears twice.
	void KillAll() {
		Run("fire", "wait 0.1");
		// The keys are copied with ToList before any hit runs. The three bear names are appended
		// because a bear dies only on its second hit.
		foreach (var name in host.animals.Keys.ToList().Concat(new[] { "BearAttack", "BearIdle", "BearWAlk" })) Run("hit " + name, "wait 0.1");
	}

	[Fact]
	public void NoAnimalActsBeforeTheStartButton() {
		host.Load("GamePlay");
		// Only x and z are kept, so the comparison below ignores any height the terrain sets.
		var before = host.animals.Values.Select(a => (a.transform.position.x, a.transform.position.z)).ToList();
		Run("wait 3");
		Assert.Equal(new[] { "start" }, Buttons());
		Assert.Equal(before, host.animals.Values.Select(a => (a.transform.position.x, a.transform.position.z)));
		Tap("start");
		Run("wait 1");
		Assert.True(DistanceToPlayer("BearAttack") < 125);
		Assert.Empty(Buttons());
	}

	[Fact]
	public void PatrolsWalkTheirWaypointsOnTheTerrain() {
		StartMission();
		// 1250 frames of 0.02 s give 25 s of game time, and the set keeps each distinct clip the
		// zebra showed.
		var zebraClips = Enumerable.Range(0, 1250).Select(_ => { Run("wait 0.02"); return Clip("ZebraController_1"); }).ToHashSet();
		Assert.Contains("walk", zebraClips);
		Assert.Contains("idleBreathe", zebraClips);
		foreach (var name in Patrollers) {
			// Dynamic reads number from whatever type the first MonoBehaviour on the animal has.
			dynamic script = host.animals[name].GetComponent<MonoBehaviour>();
			Assert.True(script.number >= 2, name + " passed its second waypoint");
			var p = Animal(name).position;
			// The animal's height above the ground, less a 0.125 offset, must lie within 0.05
			// either way.
			Assert.InRange(p.y - Terrain.activeTerrain.SampleHeight(p) - 0.125f, -0.05f, 0.05f);  // placed before its last step
		}
	}

	[Fact]
	public void GrazingZebraBreathesAndEatsInTurn() {
		StartMission();
		Run("wait 3");
		Assert.Equal("idleBreathe", Clip("ZebraController_2"));
		Run("wait 6");
		Assert.Equal("idleEat", Clip("ZebraController_2"));
		Run("wait 6");
		Assert.Equal("idleBreathe", Clip("ZebraController_2"));
	}

	void RunUntilTheBearBites() {
		float started = host.time;
		while (Clip("BearAttack") != "2LegsBiteAttack" && host.time < started + 30) Run("wait 0.02");
		Assert.True(host.time - started >= 10);
		Assert.True(DistanceToPlayer("BearAttack") < 10);
	}

	[Fact]
	public void ChargingBearReachesThePlayerAndFailsTheMission() {
		StartMission();
		RunUntilTheBearBites();
		// Together with the next wait, this brackets the failure between 1.9 s and 2.1 s after the
		// bite clip starts.
		Run("wait 1.9");
		Assert.False(GUI_Controller.missionfailed);
		Run("wait 0.2");
		Assert.True(GUI_Controller.missionfailed);
		// Killed while it bites, it fails nothing.
		StartMission();
		RunUntilTheBearBites();
		// Both hits land inside that 2 s window, and the 2.1 s wait then passes its end.
		Run("fire", "hit BearAttack", "wait 0.1", "hit BearAttack", "wait 2.1");
		Assert.Equal("4LegsDeath", Clip("BearAttack"));
		Assert.False(GUI_Controller.missionfailed);
	}

	[Fact]
	public void GunfireWakesTheSleepers() {
		StartMission();
		Run("wait 3");
		Assert.Equal("Idle", Clip("TigerScript1"));
		Assert.Equal("idle4Legs", Clip("BearIdle"));
		// With precision 0, the distance must round to 130, which means the sleeping tiger has not
		// moved.
		Assert.Equal(130, DistanceToPlayer("TigerScript1"), 0);
		Run("fire", "wait 0.1");
		Assert.Equal("Hiss", Clip("TigerScript1"));
		Assert.Equal("2LegsRoar", Clip("BearIdle"));
		Run("wait 3");
		Assert.Equal("Run", Clip("TigerScript1"));
		Assert.Equal("run", Clip("BearIdle"));
		Assert.True(DistanceToPlayer("TigerScript1") < 125);
		Assert.True(DistanceToPlayer("BearIdle") < 125);
		// Killed asleep, they stay dead when another animal is shot.
		StartMission();
		Run("fire", "hit TigerScript1", "wait 0.1", "hit BearIdle", "wait 0.1", "hit BearIdle", "wait 0.1", "hit TigerController2", "wait 2");
		Assert.Equal("Death", Clip("TigerScript1"));
		Assert.Equal("4LegsDeath", Clip("BearIdle"));
	}

	[Fact]
	public void ABulletOnTheBodyKills() {
		StartMission();
		Run("fire", "hit TigerController2", "wait 0.1");
		Assert.Equal("Death", Clip("TigerController2"));
		// The count is 1 because BearCounter.Start reset the static counter to 0 when the scene
		// started.
		Assert.Equal(1, BearCounter.killedBear);
	}

	[Fact]
	public void ABearTakesTwoHitsAndChargesAfterTheFirst() {
		StartMission();
		Run("fire", "hit BearWAlk", "wait 0.1");
		Assert.Equal("4LegsGetHit", Clip("BearWAlk"));
		Assert.Equal(0, BearCounter.killedBear);
		Run("wait 1");
		Assert.Equal("run", Clip("BearWAlk"));
		Run("hit BearWAlk", "wait 0.1");
		Assert.Equal("4LegsDeath", Clip("BearWAlk"));
		Assert.Equal(1, BearCounter.killedBear);
	}

	[Fact]
	public void ABulletThroughTheAlertTriggerFailsTheMission() {
		StartMission();
		// "near" sends the bullet past the zebra, and the failure must come between 0.9 s and 1.1
		// s after that.
		Run("fire", "near ZebraController_1", "wait 0.9");
		Assert.False(GUI_Controller.missionfailed);
		Run("wait 0.2");
		Assert.True(GUI_Controller.missionfailed);
	}

	[Fact]
	public void CompletingALevelOpensTheNext() {
		PlayerPrefs.SetInt("PlayedLevels", 3);
		PlayerPrefs.SetInt("Ducklevel", 3);
		StartMission();
		KillAll();
		// Once killedBear reaches totalBear, BearCounter.Update sets missioncomplete, provided
		// missionfailed is false.
		Assert.Equal(11, BearCounter.killedBear);
		Assert.True(GUI_Controller.missioncomplete);
		Assert.Contains(GUI.textures, t => t.name == "missioncomplete");
		Tap("next");
		Assert.Equal("Levels", host.scene);
		Run("wait 0.02");
		// With three levels played, the completed mission opens a fourth one, so four level
		// buttons appear before the first locked one.
		Assert.Equal(new[] { "level1", "level2", "level3", "level4", "locked" }, Buttons().Take(5));
	}

	[Fact]
	public void AFailedMissionIsReplayedEvenWhenAllAreKilled() {
		StartMission();
		Run("fire", "near TigerController2", "wait 1.1");
		KillAll();
		Assert.Equal(11, BearCounter.killedBear);
		// Although all 11 animals are counted, the mission stays incomplete because
		// BearCounter.Update checks missionfailed first.
		Assert.False(GUI_Controller.missioncomplete);
		Assert.Equal(new[] { "replay" }, Buttons());
		Assert.Contains(GUI.textures, t => t.name == "missionfailed");
		Tap("replay");
		Run("wait 0.02");
		// The output names the GamePlay scene twice: once for StartMission's load and once for the
		// replay.
		Assert.Equal(2, output.ToString().Split("scene GamePlay").Length - 1);
		Assert.Equal(new[] { "start" }, Buttons());
	}

	[Fact]
	public void ABulletInFlightSoundsOnlyWhileSoundIsOn() {
		PlayerPrefs.SetInt("sound", 1);
		StartMission();
		Run("fire", "wait 0.1");
		// Sound value 1 plays the flight clip once per bullet, while value 2, checked below,
		// leaves the list of the new bullet empty.
		Assert.Equal(new[] { "bulletfly" }, host.bullet.GetComponent<AudioSource>().oneShots);  // once, not each frame
		PlayerPrefs.SetInt("sound", 2);
		Run("fire", "wait 0.1");
		Assert.Empty(host.bullet.GetComponent<AudioSource>().oneShots);
	}
}
