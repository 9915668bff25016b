/*
 * Plays level Game through Play, often setting up a stage directly through CharacterControl,
 * LifeControl or OscReceiver, and checks the printed clips and where the player ends up. Character
 * looks the player up on every call, so after a reload it finds the current one.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The story in level "Game", played in the order a player meets it.
public class StoryTests
{
	static CharacterControl Character () { return GameObject.Find("Character").GetComponent<CharacterControl>(); }

	[Fact]
	public void StartUpPlaysTheInstructionsThenPressF1AndF1PlaysThemAgain ()
	{
		string text = Play.Run("Game", "wait 6", "press f1", "wait 1", "press f1", "wait 2", "press f1");
		// Both instructions play at 0.2 on their own, and replays asked for with F1 come at 0.5.
		Assert.Matches(@"1.02 play mouseControl \[Sound\] vol 0.2 at Character[^$]*5.02 play pressF1 \[Sound\] vol 0.2 at Character", text);
		Assert.Matches(@"6.02 play mouseControl \[Sound\] vol 0.5 [^$]*9.06 play mouseControl \[Sound\] vol 0.5 ", text);
		// The press about a second after a replay adds none, so only the start-up play and the
		// replays at 6.02 and 9.06 count.
		Assert.Equal(3, Regex.Matches(text, "play mouseControl").Count);
	}

	[Fact]
	public void WithTheIPodOnThePlayerWaitsForCalibration ()
	{
		Play.Run("Game", "wait 0.1");
		OscReceiver.usingGyro = true;
		Application.LoadLevel("Game");
		Play.More("wait 0.04");
		OscReceiver.usingGyro = true;
		string text = Play.More("hold w 31");
		// Thirty-one seconds of holding forward bring only three reminders and no movement until
		// calibrated is set.
		Assert.Equal(3, Regex.Matches(text, @"play calibrated \[Sound\] vol 0.5 at Character").Count);
		Assert.Equal(0, Play.Position("Character").z, 2);
		OscReceiver.calibrated = true;
		text = Play.More("wait 1", "hold w 1");
		Assert.Contains("play ipodControl [Sound] vol 0.2", text);
		// Once calibrated, one second of walking covers 5 m.
		Assert.Equal(5, Play.Position("Character").z, 1);
	}

	[Fact]
	public void AfterThreeMinutesTheSoundFadesOutAndTheIntroLoads ()
	{
		Play.Run("Game", "wait 179");
		// At 179 s the level is still running; by 184 s the three-minute timeout has faded out and
		// loaded the Intro.
		Assert.Equal("Game", Application.loadedLevelName);
		Play.More("wait 5");
		Assert.Equal("Intro", Application.loadedLevelName);
		Application.LoadLevel("Game");
		// Reloading Game restarts the countdown.
		Play.More("wait 5");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void InTheTestLevelEscapeFadesOutOnceThePauseMenuIsClosed ()
	{
		Play.Run("Test", "wait 1.5", "press escape", "wait 3");
		Assert.Equal("Test", Application.loadedLevelName);
		Play.More("press escape", "wait 2");
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void TheIntroHoldsThePlayerUntilItEndsAndIsShortAfterADeath ()
	{
		string text = Play.Run("Game", "hold w 1");
		Assert.Contains("0.00 play introsequence [Sound] vol 1 at Character", text);
		// While the intro plays the player can't move; a second later the same hold covers 5 m.
		Assert.Equal(0, Play.Position("Character").z);
		Play.More("wait 1", "hold w 1");
		Assert.Equal(5, Play.Position("Character").z, 1);
		// After a -100 health change the intro replays in its short form.
		GameObject.Find("Main Camera").GetComponent<LifeControl>().changeHealth(-100);
		text = Play.More("wait 16");
		Assert.Contains("play introsequenceShort [Sound] vol 1 at Character", text);
	}

	[Fact]
	public void AtTheShedsTableTheRadioGoesOffAndTheShotgunIsTaken ()
	{
		string text = Play.Run("Game", "wait 2", "hold w 5.2", "hold w 0.6", "press e", "hold w 1", "listen");
		Assert.Matches(@"play turnOffRadioSound \[Sound\] vol 1 at PlayingAudio[^$]*play InteractWithRadio \[Dialogue\] vol 1 at Character", text);
		Assert.DoesNotContain("hear radioMusic", text);
		Assert.Equal(27.1f, Play.Position("Character").z, 1);
		Assert.True(GameObject.Find("Main Camera").GetComponent<ShotgunScript>().equipshotgun);
		Play.More("wait 1", "hold s 1");
		Assert.InRange(Play.Position("Character").z, 23.5f, 23.8f);
		text = Play.More("wait 40");
		MatchCollection creaks = Regex.Matches(text, @"([\d.]+) play creakingSounds_\d+ \[Sound\] vol 0.5 at Character");
		// Creaks come 10 to 20 s apart, giving two to four in 40 s.
		Assert.InRange(creaks.Count, 2, 4);
		Assert.InRange(float.Parse(creaks[1].Groups[1].Value) - float.Parse(creaks[0].Groups[1].Value), 10, 20.1f);
	}

	[Fact]
	public void InTheCaveTheBodyHoldsTheRadioStationsKeycard ()
	{
		string text = Play.Run("Game", "wait 2", Play.TurnWest, "hold w 5.5", "hold w 2.8");
		Assert.Matches(@"play batSound \[Sound\][^$]*play deadGuy \[Dialogue\] vol 1 at Character", text);
		text = Play.More("press e", "wait 3");
		Assert.Contains("Got keycard: RadioStation", text);
		// Taking the cave's keycard sets stage 1 and removes the Keycard object before its
		// announcement plays.
		Assert.Equal(1, Character().CheckStage());
		Assert.Null(GameObject.Find("Keycard"));
		Assert.Matches(@"Got keycard[^$]*play keycardFoundRadioStation \[Sound\]", text);
	}

	[Fact]
	public void InTheRadioStationTheRadioGivesTheFencesKeycard ()
	{
		Play.Run("Game", "wait 2", Play.TurnSouth);
		// The keycard is granted directly instead of walking to the cave.
		Character().GotKeyCard("RadioStation");
		string text = Play.More("hold w 9", "wait 3", "hold w 2");
		Assert.Matches(@"play accessGranted [^$]*play enterRadioStation \[Dialogue\] vol 0.5 at Character", text);
		float z = Play.Position("Character").z;
		Play.More("hold w 1");
		// The entry dialogue holds the player in place, so a second of walking leaves z unchanged.
		Assert.Equal(z, Play.Position("Character").z);
		text = Play.More("wait 1", "hold w 1.6", "press e", "hold w 1");
		// TurnSouth faces negative z, so the later walk puts the player 8 m further south.
		Assert.Equal(z - 8, Play.Position("Character").z, 1);
		Assert.Contains("play computerNotWorking [Dialogue] vol 0.25 at Character", text);
		text = Play.More("wait 1.5");
		Assert.Matches(@"Got keycard: Fence[^$]*", text);
		Assert.Contains("play keycardFoundFence [Dialogue] vol 0.25 at Character", text);
		// Interacting with the radio leaves stage 4 and removes StationRadio.
		Assert.Equal(4, Character().CheckStage());
		Assert.Null(GameObject.Find("StationRadio"));
	}

	[Fact]
	public void TheFenceShocksWithoutItsKeycard ()
	{
		string text = Play.Run("Game", "wait 2", "hold w 2", Play.TurnWest, "hold w+left shift 15.2");
		Assert.Matches(@"play electrocute \[Sound\] vol 1 at Character[^$]*play accessDenied \[Sound\] vol 1 at PlayingAudio", text);
		// The shock is expected to leave health at 20 and to hold the player at the fence, x -146,
		// until a second has passed.
		Assert.Equal(20, GameObject.Find("Main Camera").GetComponent<LifeControl>().health);
		Assert.Equal(-146, Play.Position("Character").x, 0);
		Play.More("hold w 1");
		Assert.Equal(-146, Play.Position("Character").x, 0);
		Play.More("wait 1", "hold w 0.1");
		Assert.True(Play.Position("Character").x < -146.2f);
	}

	[Fact]
	public void WithItsKeycardTheFenceOpensToTheEnding ()
	{
		Play.Run("Game", "wait 2", "hold w 2", Play.TurnWest);
		Character().GotKeyCard("Fence");
		string text = Play.More("hold w+left shift 15.2", "wait 8");
		Assert.Matches(@"play accessGranted \[Sound\][^$]*play fenceOpen \[Jungle\][^$]*play davidEnding \[Dialogue\][^$]*play endMusic \[Music\]", text);
		Assert.Equal(4, Character().CheckStage());
		text = Play.More("wait 91", "listen");
		// Ninety-one seconds after the ending begins, the stage reaches 6 and the listener is
		// fading down.
		Assert.Equal(6, Character().CheckStage());
		Assert.Matches(@"listener volume 0.[0-8]", text);
	}

	// From the start: 10 m south, then 20 m east to the sound log.
	static readonly string[] ToTheSoundLog = { "wait 2.5", Play.TurnSouth, "hold w 2", "mouse -6 0 0.02", "hold w 3.6" };

	[Fact]
	public void ASoundLogPlaysOnThePlayerAndIsGoneAfterwards ()
	{
		// Before any interaction the log plays at its own place at 0.2; after e it plays on the
		// Character at 0.6, and the object is gone once it ends.
		string text = Play.Run("Game", ToTheSoundLog) + Play.More("press e", "wait 33");
		Assert.Matches(@"play LogFile \[Jungle\] vol 0.2 at SoundLog[^$]*play EndLogFile \[Jungle\] vol 0.3 at SoundLog[^$]*play LogFileInteract \[Sound\] vol 0.5 at Character[^$]*play LogFile \[Sound\] vol 0.6 at Character", text);
		Assert.Null(GameObject.Find("SoundLog"));
	}

	[Fact]
	public void PressingEAgainOrADialogueEndsASoundLog ()
	{
		Play.Run("Game", ToTheSoundLog);
		string text = Play.More("press e", "wait 2.5", "press e", "wait 2", "press e", "wait 1.5", "press e", "wait 0.1");
		// The lazy [^$]*? pairs the log's start with the first end that follows, and the gap
		// between them must lie between 3.1 and 4.1 s.
		Match log = Regex.Match(text, @"([\d.]+) play LogFile \[Sound\] vol 0.6 at Character[^$]*?([\d.]+) play EndLogFile \[Sound\] vol 0.5 at Character");
		Assert.InRange(float.Parse(log.Groups[2].Value) - float.Parse(log.Groups[1].Value), 3.1f, 4.1f);
		Assert.Null(GameObject.Find("SoundLog"));

		// From the log, with its recording playing: north, west, then north again to the shed radio's table.
		Play.Run("Game", ToTheSoundLog);
		Play.More("press e", "mouse -6 0 0.02", "hold w 2", "mouse -6 0 0.02", "hold w 3.6", "mouse 6 0 0.02", "hold w 5.8");
		// Walking away keeps the log alive, and a dialogue at the radio ends it.
		Assert.NotNull(GameObject.Find("SoundLog"));
		Assert.Matches(@"play EndLogFile \[Sound\] vol 0.5 at Character[^$]*play InteractWithRadio", Play.More("press e", "wait 0.1"));
		Assert.Null(GameObject.Find("SoundLog"));
	}
}
