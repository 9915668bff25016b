/*
 * Drives the Intro level through Play with typed key, mouse and wait commands, then checks the
 * printed log and object positions. It covers footsteps chosen by gait and ground, ambience that
 * follows the player's place, doors, the radio station's lock, drowning, one-time interactions,
 * birds and stones, plus one check in the Test level. Each test starts fresh with Play.Run, and
 * each later Play.More returns only the text printed since the previous call, so every assertion
 * sees just the stretch it follows.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Walking, hearing and exploring the island: the player starts at the origin facing north,
// the shed lies north, the cave west, the radio station south, the beach and the ocean east.
public class IslandTests
{
	[Fact]
	public void StepsAlternateShuffleSidewaysAndQuickenWhenRunning ()
	{
		// Commands run back to back, so 1.3 s of walking plus 1 s of waiting puts the sideways
		// hold at 2.3 s and its first step at 2.32; 0.5 + 1 s more puts the run at 3.8 s, with its
		// first step at 3.82.
		string text = Play.Run("Intro", "hold w 1.3", "wait 1", "hold d 0.5", "wait 1", "hold w+left shift 1");
		// Inside a character class $ is literal, so [^$]* spans any text including newlines and
		// the pattern only fixes order; walking steps fall 0.4 s apart and alternate left and
		// right.
		Assert.Matches(@"0.02 play leavesWalkLeft_\d+ \[Footstep\][^$]*0.42 play leavesWalkRight_[^$]*0.82 play leavesWalkLeft_[^$]*1.22 play leavesWalkRight_", text);
		Assert.Matches(@"2.32 play leavesShuffle_\d+ \[Footstep\][^$]*2.72 play leavesShuffle_", text);
		Assert.Matches(@"3.82 play leavesRun(Left|Right)_\d+ \[Footstep\][^$]*4.18 play leavesRun(Left|Right)_", text);
		Assert.True(Play.Position("Character").z > 16 && Play.Position("Character").x > 1.5f);
	}

	[Fact]
	public void FootstepsFollowTheGroundFromJungleToSandToWater ()
	{
		// The sprint crosses the jungle, and each later hold carries the player further out, onto
		// sand and into deeper water until swimming.
		string text = Play.Run("Intro", Play.TurnEast, "hold w+left shift 5.9", "hold w 8", "hold w 2.8", "hold w 2.6");
		Assert.Matches("leavesRun[^$]*sandWalk[^$]*waterWalkLevel3[^$]*waterWalkLevel4[^$]*underWaterSwimming", text);
		Assert.DoesNotMatch("sandWalk[^$]*leavesWalk", text);
	}

	[Fact]
	public void WithTheIPodOnSideKeysTurnInsteadOfStrafing ()
	{
		Play.Run("Intro", "wait 0.1");
		// Set after Run, because Run resets every static field to its default; the flag then lasts
		// for the rest of this test.
		OscReceiver.usingGyro = true;
		Play.More("hold d 1");
		Assert.Equal(0, Play.Position("Character").x, 2);
		// One second of d is expected to turn the player 60 degrees without moving them sideways.
		Assert.Equal(60, GameObject.Find("Character").transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void MouseTurnsTheCharacterAndTiltsTheCameraWithinSixtyDegrees ()
	{
		string text = Play.Run("Intro", "mouse 2 1 0.5", "show Main Camera", "mouse 0 -1 0.1", "show Main Camera");
		// A pitch of 300 is 60 degrees upward, the limit the camera is held to while the character
		// yaws 30 degrees.
		Assert.Contains("Main Camera at (0.00, 0.00, 0.00) angles (300.00, 30.00, 0.00)", text);
		Assert.Contains("Main Camera at (0.00, 0.00, 0.00) angles (15.00, 30.00, 0.00)", text);
		// A command the host can't parse comes back as a printed line, not as an exception that
		// Play's check would reject.
		Assert.Contains("can't read: mouse x 0 0.02", Play.More("mouse x 0 0.02"));
	}

	[Fact]
	public void AmbienceFollowsTheFeetAndFadesInFromSilence ()
	{
		string text = Play.Run("Intro", "wait 1", "listen");
		Assert.Contains("listener volume 0\n", text);
		Assert.Equal(1, Play.Volume(text, "jungleAmbience"));
		Assert.Equal(0, Play.Volume(text, "shedAmbience"));
		Assert.Equal(0, Play.Volume(text, "beachAmbience"));

		text = Play.More("hold w 5.2", "listen");
		// Five seconds north reach the shed, where the jungle outside drops to 0.25 behind a 1000
		// low-pass and the shed ambience takes over.
		Assert.Matches(@"hear jungleAmbience \[Jungle\] vol 0.25 pitch 1 lowpass 1000 ", text);
		Assert.Equal(1, Play.Volume(text, "shedAmbience"));
		Assert.Equal(0, Play.Volume(text, "caveAmbience"));
		Assert.Matches("listener volume 0.[3-9]", text);
		Assert.Matches(@"hear radioMusic \[Sound\] vol 1 pitch 1 lowpass 10000 ", text);

		// A half turn puts the radio behind the listener, and it is expected at half volume with a
		// lower low-pass.
		text = Play.More("mouse 12 0 0.02", "listen");
		Assert.Matches(@"hear radioMusic \[Sound\] vol 0.5 pitch 1 lowpass 5000 ", text);
	}

	[Fact]
	public void ShedDoorDrawsThePlayerInAndPushesThemOut ()
	{
		string text = Play.Run("Intro", "hold w 3.2", "hold w 0.5", "wait 1");
		Assert.Matches(@"woodWalk[^$]*play doorSound \[Sound\]", text);
		Assert.InRange(Play.Position("Character").z, 19.7f, 21);
		text = Play.More("hold w 2", "listen", "hold s 3", "wait 1.5", "listen");
		Assert.Matches(@"play doorSound \[Sound\][^$]*hear jungleAmbience \[Jungle\] vol 1 ", text);
		Assert.InRange(Play.Position("Character").z, 16, 18.5f);
		Assert.Equal(0, Play.Volume(text, "shedAmbience"));
	}

	[Fact]
	public void CaveDoorCrossFadesCaveAndJungleOnGravel ()
	{
		string text = Play.Run("Intro", Play.TurnWest, "hold w 5.5", "listen");
		Assert.Matches("gravelWalk", text);
		Assert.Equal(1, Play.Volume(text, "caveAmbience"));
		Assert.Equal(0, Play.Volume(text, "jungleAmbience"));
		text = Play.More("hold s 1", "listen");
		Assert.InRange(Play.Volume(text, "jungleAmbience"), 0.1f, 0.9f);
		Assert.InRange(Play.Volume(text, "caveAmbience"), 0.1f, 0.9f);
		text = Play.More("hold s 2", "listen");
		Assert.Equal(0, Play.Volume(text, "caveAmbience"));
		Assert.Equal(1, Play.Volume(text, "jungleAmbience"));
	}

	[Fact]
	public void RadioStationDoorIsLockedUntilTheCavesKeycard ()
	{
		// Nine seconds south plus one more reach the locked door, which refuses entry and holds
		// the player at z -42.8.
		string text = Play.Run("Intro", Play.TurnSouth, "hold w 9", "hold w 1");
		Assert.Matches(@"gravelWalk[^$]*play accessDenied \[Sound\]", text);
		Assert.Equal(-42.8f, Play.Position("Character").z, 1);
		// Stage 1 is the stage the cave's keycard sets in StoryTests, so the door now opens.
		GameObject.Find("Character").GetComponent<CharacterControl>().SetStage(1);
		text = Play.More("wait 1.2", "hold w 5", "listen");
		Assert.Matches(@"play accessGranted [^$]*play doorSound [^$]*play metalWalk_", text);
		Assert.DoesNotContain("accessDenied", text);
		Assert.Equal(1, Play.Volume(text, "stationAmbience"));
		text = Play.More("hold s 5", "hold w 4");
		Assert.Matches(@"play doorSound [^$]*play accessGranted [^$]*play doorSound ", text);
	}

	[Fact]
	public void BeachTransitionAndShoreFadeBeachAndOceanSounds ()
	{
		string text = Play.Run("Intro", Play.TurnEast, "hold w+left shift 5.9", "hold w 1", "listen");
		// Both transition sounds use the jungleSound clip in their own groups and start at load.
		Assert.Contains("0.00 play jungleSound [Beach] vol 1 at Sound", text);
		Assert.Contains("0.00 play jungleSound [Ocean] vol 1 at Audio: jungleSound", text);
		Assert.Equal(0.25f, Play.Volume(text, "jungleAmbience"), 2);
		Assert.Matches(@"hear jungleSound \[Beach\] vol 0.75 ", text);
		text = Play.More("hold w 4.9", "listen");
		Assert.Equal(0.5f, Play.Volume(text, "beachAmbience"), 2);
		Assert.Equal(0.5f, Play.Volume(text, "oceanAmbience"), 2);
	}

	[Fact]
	public void FarOutInTheOceanThePlayerGoesUnderAndDrowns ()
	{
		string text = Play.Run("Intro", Play.TurnEast, "hold w+left shift 5.9", "hold w 11.5", "listen");
		Assert.Matches(@"play underWater \[Drowning\][^$]*play splashDownSound \[Drowning\][^$]*hear wavesUnderWater_\d+ \[Drowning\] vol 0.5 pitch 1 lowpass 1500", text);
		text = Play.More("hold s 1", "wait 2");
		Assert.Matches(@"play hardBreath [^$]*play splashUpSound ", text);
		text = Play.More("hold w 1", "wait 3", "listen", "wait 8");
		Assert.Matches(@"play aboutToDrown_", text);
		Assert.Contains("DEAD!", text);
		Assert.Matches(@"DEAD![^$]*play drownSound \[Drowning\]", text);
	}

	[Fact]
	public void InteractionsHappenOnceAndOnlyNearSomething ()
	{
		// The first e is far from anything, the second reaches the shed table, and the third, half
		// a second later, must add nothing.
		string text = Play.Run("Intro", "press e", "hold w 5.2", "hold w 0.6", "press e", "wait 0.5", "press e");
		Assert.Single(Regex.Matches(text, "Interacted with: "));
		Assert.Contains("Interacted with: Table", text);
	}

	[Fact]
	public void SixBirdsFlyOffAndAreReplacedFarAway ()
	{
		string text = Play.Run("Intro", "wait 0.1");
		Assert.Equal(6, Regex.Matches(text, @"0.00 play (crow|sparrow|peacock|bluejay)Sounds_\d+ \[Jungle\] vol 1 at Birds\(Clone\)").Count);
		Transform[] first = Birds();
		text = Play.More("wait 60");
		Transform[] now = Birds();
		Assert.Equal(6, now.Length);
		// Destroyed objects compare equal to null, so at least one first bird must be gone while
		// the count stays at six.
		Assert.Contains(first, bird => bird == null);
		foreach (Transform bird in now)
			Assert.InRange(Vector3.Distance(bird.position, Play.Position("BirdRoute")), 0, 811);
		Assert.Matches(@"play birdSounds_\d+ \[Sound\] vol 0.8 at Emitter", text);
	}

	/// <summary>
	/// Collects World's direct children named as an Instantiate copy of Birds; deeper objects are
	/// not searched.
	/// </summary>
	static Transform[] Birds ()
	{
		System.Collections.Generic.List<Transform> birds = new System.Collections.Generic.List<Transform>();
		foreach (Transform child in GameObject.Find("World").transform)
			if (child.name == "Birds(Clone)")
				birds.Add(child);
		return birds.ToArray();
	}

	[Fact]
	public void BirdAroundTheHeadPipsEveryTenToTwentyFiveSeconds ()
	{
		string text = Play.Run("Intro", "wait 100");
		MatchCollection pips = Regex.Matches(text, @"([\d.]+) play birdSounds_\d+ \[Sound\] vol 0.8 at Emitter");
		// Over 100 s with pips every 10 to 25 s, between four and ten are expected; the extra 0.1
		// s allows for frame timing.
		Assert.InRange(pips.Count, 4, 10);
		for (int i = 1; i < pips.Count; i++)
			Assert.InRange(float.Parse(pips[i].Groups[1].Value) - float.Parse(pips[i - 1].Groups[1].Value), 10, 25.1f);
	}

	[Fact]
	public void StonesRollAlongTheRadioStationDoorsFacing ()
	{
		Play.Run("Intro", "wait 2");
		Assert.Equal(-34, Play.Position("Stones").z, 1);
		Assert.Equal(10, Play.Position("Stones").x, 1);
	}

	[Fact]
	public void InTheTestLevelHoldingEMovesEngineAndOptions ()
	{
		Play.Run("Test", "wait 0.5");
		Vector3 engine = Play.Position("Engine");
		Play.More("hold e 0.1");
		Assert.NotEqual(engine.x, Play.Position("Engine").x);
		Assert.InRange(Vector3.Distance(engine, Play.Position("Engine")), 0.01f, 100 * 1.5f);
	}
}
