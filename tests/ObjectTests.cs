/*
 * Tests the scripts of a level's scene objects: garbage truck, civilian, barrels and cars, crate,
 * bear, gorilla, checkpoints, chain, missile, pole, lights, jump particles, character choice, IK
 * arm and music. They drive the objects through Run commands: tap calls a method, hit, enter and
 * stay make contacts, break snaps the chain and wait lets time pass. They then check animator
 * flags, active states, GameConstants counters and the manager's panels. Several tests set
 * GameConstants fields first, so the outcome depends on that shared state rather than on play
 * alone.
 */
using UnityEngine;
using Xunit;

public class ObjectTests : Play {
	[Fact]
	public void TheGarbageTruckPicksUpDropsFadesAndReturnsToTheGame() {
		GamePlayManager gpm = Level(1);
		GarbageTruck truck = Get<GarbageTruck>("GarbageTruck");
		// Picking up reparents the trash can under the truck's hooks and sets isPick. isDrop
		// follows 7 seconds later, the fade and hidden canvas 7 seconds after that, and the canvas
		// returns 1.3 seconds later with the next objective text.
		Run("tap GarbageTruck pickUpGarbage");
		Assert.True(truck.trashCan.transform.parent == truck.hooks.transform && truck.GetComponent<Animator>().GetBool("isPick"));
		Run("wait 7");
		Assert.True(truck.GetComponent<Animator>().GetBool("isDrop"));
		Run("wait 7");
		Assert.True(Printed("[fade] 1") && !gpm.mainCanvas.activeSelf);
		Run("wait 1.3");
		Assert.True(gpm.mainCanvas.activeSelf);
		Assert.Equal("Now Go to Junk Yard and dump the garbage !", gpm.dialogScript.objText.text);
	}

	[Fact]
	public void OnLevelsThreeAndFiveTheReturnCompletesTheLevelAndFailEndsIt() {
		GamePlayManager gpm = Level(3);
		// returnToGame completes the level within a second on level 3 but not on level 1, where
		// Fail then shows the fail panel.
		Run("tap GarbageTruck returnToGame", "wait 1");
		Assert.True(gpm.levelCompletePanel.activeSelf);
		gpm = Level(1);
		Run("tap GarbageTruck returnToGame", "wait 1");
		Assert.False(gpm.levelCompletePanel.activeSelf);
		Run("tap GarbageTruck Fail");
		Assert.True(gpm.levelFailPanel.activeSelf);
	}

	[Fact]
	public void TheCivilianWalksBackAndHidesFiveSecondsLater() {
		Level(1);
		// The flag is reset first so the test sees CivilianReturn set it. The civilian stands
		// walking at its first waypoint until five seconds, then is hidden.
		GameConstants.firstObjectiveCleared = false;
		MyWayPoint civilian = Get<MyWayPoint>("Civilian");
		Run("tap GarbageTruck CivilianReturn", "wait 4.9");
		Assert.True(civilian.gameObject.activeSelf && civilian.transform.position == civilian.waypoints[0].position);
		Assert.True(civilian.GetComponent<Animator>().GetBool("isWalking"));
		Run("wait 0.1");
		Assert.True(!civilian.gameObject.activeSelf && GameConstants.firstObjectiveCleared);
	}

	[Fact]
	public void ABarrelCountsItsFirstContactOnlyAndGoesAfterItsBoom() {
		Level(1);
		barrelHit barrel = Get<barrelHit>("Barrel");
		// Two hits at the same moment count once. The boom shows by 3 seconds and the barrel is
		// inactive by 7.
		Run("hit Barrel Player", "hit Barrel Player");
		Assert.Equal(1, GameConstants.hitCount);
		Run("wait 3");
		Assert.True(barrel.barrelBoom.activeSelf);
		Run("wait 4");
		Assert.False(barrel.gameObject.activeSelf);
	}

	[Fact]
	public void ACarCountsItsThirdContactWithThreeSecondsBetweenContacts() {
		Level(1);
		barrelHit car = Get<barrelHit>("Car");
		// A car counts a contact only three seconds after the last one. The back-to-back hits
		// count once, so the fourth hit is the third counted contact. That third contact adds one
		// hit and untags the car, and later hits add nothing.
		Run("hit Car Player", "hit Car Player", "wait 3", "hit Car Player", "wait 3");
		Assert.Equal(0, GameConstants.hitCount);
		Run("hit Car Player");
		Assert.Equal((1, "Untagged"), (GameConstants.hitCount, car.tag));
		Run("wait 3");
		Assert.True(car.carBoom.activeSelf);
		Run("wait 3", "wait 3", "hit Car Player");
		Assert.False(car.gameObject.activeSelf);
		Assert.Equal(1, GameConstants.hitCount);
	}

	[Fact]
	public void TheEnvironmentIsPushedAway() {
		Level(1);
		Run("hit Crate Player");
		// The crate gets velocity (20, 4, 20) and does not add to hitCount.
		Assert.True(Get<Rigidbody>("Crate").velocity == new Vector3(20, 4, 20));
		Assert.Equal(0, GameConstants.hitCount);
	}

	[Fact]
	public void TheBearChasesThePlayerInRangeAttacksAndDiesToCompleteLevelTwo() {
		GamePlayManager gpm = Level(2);
		BearAnimator bear = Get<BearAnimator>("Bear");
		Assert.False(bear.wolfDetected);
		// Moving the player to (0, 0, 3) brings it within the bear's range. After a short wait the
		// agent heads for the player and isRun is set.
		gpm.player.transform.position = new Vector3(0, 0, 3);
		Run("wait 0.04");
		Assert.True(bear.GetComponent<UnityEngine.AI.NavMeshAgent>().destination == gpm.player.transform.position && bear.GetComponent<Animator>().GetBool("isRun"));
		Run("hit Bear Player");
		Assert.True(bear.GetComponent<Animator>().GetBool("isAttack") && bear.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped);
		GameConstants.hitonetime = false;
		GameConstants.hitCount = 5;
		// Starting from 5 with hitonetime false, an attacking contact kills the bear and resets
		// hitCount to 0. Level 2 then completes 3 seconds later.
		Run("tap Player attacking", "stay Bear Player");
		Assert.True(bear.bearDead && bear.GetComponent<Animator>().GetBool("isDead"));
		Assert.Equal(0, GameConstants.hitCount);
		Run("wait 3");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void TheBearDiesOnlyAtExactlySixHitsWhileTheGorillaAttacks() {
		Level(2);
		BearAnimator bear = Get<BearAnimator>("Bear");
		GameConstants.hitonetime = true;
		GameConstants.hitCount = 6;
		// Six hits without the gorilla attacking do not kill the bear, and seven hits while
		// attacking do not either.
		Run("stay Bear Player");
		Assert.False(bear.bearDead);
		GameConstants.hitCount = 7;
		Run("tap Player attacking", "stay Bear Player");
		Assert.False(bear.bearDead);
	}

	[Fact]
	public void LevelEightNeedsTwoBears() {
		GamePlayManager gpm = Level(8);
		GameConstants.hitonetime = true;
		GameConstants.hitCount = 6;
		// On level 8 the first kill only clears the first objective and hides the bear. A kill
		// with the objective already cleared completes the level.
		Run("tap Player attacking", "stay Bear Player", "wait 3");
		Assert.True(GameConstants.firstObjectiveCleared && !Active("Bear") && !gpm.levelCompletePanel.activeSelf);
		gpm = Level(8);
		GameConstants.firstObjectiveCleared = true;
		GameConstants.hitCount = 6;
		Run("tap Player attacking", "stay Bear Player", "wait 3");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void TheGorillaAttacksRunsAndIdles() {
		GamePlayManager gpm = Level(1);
		AnimationLoader gorilla = Get<AnimationLoader>("Player");
		Animation animation = gorilla.gorilla.GetComponent<Animation>();
		// The attack lasts 2.5 seconds: updateCheck is still false at 2.4 and true at 2.5.
		Run("tap Player attacking", "wait 2.4");
		Assert.True(gorilla.isAttacking && !gorilla.updateCheck && animation.IsPlaying("Attack Boxing"));
		Run("wait 0.1");
		Assert.True(gorilla.updateCheck);
		Run("tap Player notAttacking", "tap Player run");
		Assert.True(!gorilla.isAttacking && animation.IsPlaying("Run") && animation["Run"].speed == 1.3f);
		Run("tap Player idle");
		Assert.True(animation.IsPlaying("Idle") && gorilla.updateCheck);
		Run("tap Player levelcomplete");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void ACheckpointOpensTheNextAndTwoFinishesCompleteTheLevel() {
		GamePlayManager gpm = Level(1);
		// The checkpoint hides itself and opens the finish. Each finish adds one to the "count /
		// 2" text, and level 1 completes on the second finish.
		Run("enter CheckPoint Player");
		Assert.True(!Active("CheckPoint") && Active("Finish"));
		Run("enter Finish Player");
		Assert.Equal("1 / 2", Get<UnityEngine.UI.Text>("text").text);
		Assert.False(gpm.levelCompletePanel.activeSelf);
		Run("enter Finish2 Player");
		Assert.True(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void FinishesCompleteOnlyAtACountOfExactlyTwo() {
		GamePlayManager gpm = Level(1);
		// The count starts at 2, so the two finishes take the text to 4 / 2, passing 2 without
		// landing on it, and the level stays open.
		GameConstants.hitCount = 2;
		Run("enter CheckPoint Player", "enter Finish Player", "enter Finish2 Player");
		Assert.Equal("4 / 2", Get<UnityEngine.UI.Text>("text").text);
		Assert.False(gpm.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void ABrokenChainFailsTheLevel() {
		GamePlayManager gpm = Level(1);
		// Breaking the chain with force 250 prints that force and sets isLevelFail. The manager
		// shows the fail panel on a following frame.
		Run("break Chain 250");
		Assert.True(GameConstants.isLevelFail && Printed("chain broke: 250"));
		Run("wait 0.02");
		Assert.True(gpm.levelFailPanel.activeSelf);
	}

	[Fact]
	public void TheMissileTurnsToThePlayerAndExplodesOnHit() {
		GamePlayManager gpm = Level(1);
		HomingMissile missile = Get<HomingMissile>("Missile");
		// The missile starts facing away from the player (negative dot). Within 0.2 seconds it
		// turns to within about 8 degrees (dot above 0.99).
		Vector3 toPlayer = (gpm.player.transform.position - missile.transform.position).normalized;
		Assert.True(Vector3.Dot(missile.transform.forward, toPlayer) < 0f);
		Run("wait 0.2");
		Assert.True(Vector3.Dot(missile.transform.forward, toPlayer) > 0.99f);
		Run("tap Missile Fire");
		Assert.True(Get<AudioSource>("One shot audio").clip == missile.missileClip);
		// A hit leaves the health bar at 95, shows the explosion detached from the missile, stops
		// smoke emission and clears missileMod. The missile object itself is gone within 5
		// seconds.
		Run("hit Missile Player");
		Assert.Equal(95f, gpm.healthBar.value);
		Assert.True(missile.explosion.activeSelf && missile.explosion.transform.parent == null && missile.SmokePrefab.emissionRate == 0f && missile.missileMod == null);
		Run("wait 5");
		Assert.True(missile == null);
	}

	[Fact]
	public void ThePoleRisesOnTouchAndTogglesGoBack() {
		Level(1);
		Animator pole = Get<Animator>("Pole");
		// A touch sets goUp. goBack turns on 4 seconds later and off again 4 seconds after that.
		Run("enter Pole Player");
		Assert.True(pole.GetBool("goUp"));
		Run("wait 3.9");
		Assert.False(pole.GetBool("goBack"));
		Run("wait 0.1");
		Assert.True(pole.GetBool("goBack"));
		Run("wait 4");
		Assert.False(pole.GetBool("goBack"));
	}

	[Fact]
	public void TheBackLightsAlternate() {
		Level(1);
		// Each light pair swaps between its two lights every half second.
		Assert.True(Active("FirstLight2") && !Active("SecondLight2"));
		Run("wait 0.5");
		Assert.True(!Active("FirstLight1") && Active("SecondLight1"));
		Run("wait 0.5");
		Assert.True(Active("FirstLight1") && !Active("SecondLight1"));
	}

	[Fact]
	public void LandingAfterAJumpShowsParticlesForASecondAndAHalf() {
		Level(1);
		// Without jumpCheck an entry shows no particles. After jumpCheck, a landing shows them
		// until between 1.4 and 1.5 seconds.
		Run("enter JumpOver Crate");
		Assert.False(Active("Particles"));
		Run("tap JumpOver jumpCheck", "enter JumpOver Crate", "wait 1.4");
		Assert.True(Active("Particles"));
		Run("wait 0.1");
		Assert.False(Active("Particles"));
	}

	[Fact]
	public void TheChosenCharacterIsShown() {
		GameConstants.activeCharacter = 2;
		Level(1);
		Assert.True(Active("Character2") && !Active("Character1") && !Active("Character3"));
		// A LoadPlayer with isMaterial and isSkinMesh set replaces material slot
		// MaterialLayerNumber, here 1, with materialToRender[1] after a frame.
		GameObject skin = new GameObject("Skin");
		skin.AddComponent<SkinnedMeshRenderer>().materials = new Material[2];
		LoadPlayer load = skin.AddComponent<LoadPlayer>();
		load.isMaterial = load.isSkinMesh = true;
		load.MaterialLayerNumber = 1;
		load.materialToRender = new[] { new Material(), new Material() };
		Run("wait 0.02");
		Assert.Same(load.materialToRender[1], skin.GetComponent<SkinnedMeshRenderer>().materials[1]);
	}

	[Fact]
	public void TheHandReachesItsTargetAndTheArmAims() {
		Level(1);
		Transform target = GameObject.Find("IKTarget").transform;
		// After the target moves, the right hand is fully weighted to the target's position and
		// the lower arm bone points along +x.
		target.position = new Vector3(1, 2, 3);
		Run("wait 0.02");
		Animator arm = Get<Animator>("Arm");
		Assert.True(arm.GetIKPositionWeight(AvatarIKGoal.RightHand) == 1f && arm.GetIKPosition(AvatarIKGoal.RightHand) == target.position);
		Transform bone = GameObject.Find("RightLowerArm").transform;
		Assert.True(bone.forward == Vector3.right);
	}

	[Fact]
	public void OneMusicSurvivesSceneLoads() {
		Load("MainMenu");
		AudioSource music = Get<AudioSource>("Music");
		// After MainMenu, loading LevelSelection and GamePlay leaves one Music-tagged object, and
		// it is the same AudioSource found first.
		Run("load LevelSelection", "load GamePlay");
		Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
		Assert.Same(music, Get<AudioSource>("Music"));
	}
}
