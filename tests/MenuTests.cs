/*
 * Plays the main menu level through Play and checks the spoken item cues, wrapping, the controls
 * explanation, the Play and Exit items and the options submenu by the clips and state they leave.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MusicStartsThenLoops ()
	{
		string text = Play.Run("Menu", "wait 5", "listen");
		Assert.Contains("0.00 play musicStart [Menu]", text);
		// The loop starts two seconds in, after the opening clip.
		Assert.Contains("2.00 play musicLoop [Menu]", text);
		Assert.Contains("5.00 hear musicLoop [Menu]", text);
	}

	[Fact]
	public void ItemsSpeakTheirCuesAndWrapAround ()
	{
		string text = Play.Run("Menu", "wait 0.5", "press s", "press down", "press s", "listen", "press s", "press w", "press up");
		Assert.Contains("play MenuSounds_0 [", text);
		string moves = Play.After(text, "play MenuSounds_0 [");
		// Each [^\n]*\n step stands for one printed line, so the cues must come on consecutive
		// lines: down wraps from 3 to 0, and up goes back through 3 to 2.
		Assert.Matches(@"MenuSounds_5[^\n]*\n[^\n]*MenuSounds_2[^\n]*\n[^\n]*MenuSounds_3[^\n]*\n[^\n]*hear musicStart[^\n]*\n[^\n]*hear MenuSounds_3 [^\n]*\n[^\n]*listener[^\n]*\n[^\n]*MenuSounds_0[^\n]*\n[^\n]*MenuSounds_3[^\n]*\n[^\n]*MenuSounds_2", moves);
	}

	[Fact]
	public void ReturnOnInteractionExplainsTheControls ()
	{
		Assert.Contains("play MenuSounds_6 [Menu]", Play.Run("Menu", "wait 0.5", "press s", "press return"));
		OscReceiver.usingGyro = true;
		// With the iPod flag on, the same item explains a different control scheme.
		Assert.Contains("play MenuSounds_7 [Menu]", Play.More("wait 2", "press return"));
	}

	[Fact]
	public void ReturnOnPlayLoadsTheIntroAndOnExitQuits ()
	{
		Play.Run("Menu", "wait 0.5", "press return", "wait 0.1");
		Assert.Equal("Intro", Application.loadedLevelName);
		// Up from the first item wraps to Exit.
		string text = Play.Run("Menu", "wait 0.5", "press w", "press return", "wait 1");
		Assert.Contains("Application.Quit", text);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsToggleTheIPodAndReadTheAddressAloud ()
	{
		string text = Play.Run("Menu", "wait 0.5", "press s", "press s", "press return", "wait 0.5", "press return", "wait 0.5");
		Assert.Contains("play MenuSounds_8 [", text);
		Assert.Contains("play MenuSounds_9 [", Play.After(text, "play MenuSounds_8 ["));
		Assert.True(OscReceiver.usingGyro);

		OscReceiver.RemoteIp = "10.2.7";
		text = Play.More("press s", "press return", "wait 12");
		// Each character of RemoteIp is expected as one clip in turn: digits by their own index
		// and each dot as clip 10.
		Assert.Matches(@"MenuSounds_11[^$]*ipAdressSounds_1 [^$]*ipAdressSounds_0 [^$]*ipAdressSounds_10 [^$]*ipAdressSounds_2 [^$]*ipAdressSounds_10 [^$]*ipAdressSounds_7 ", text);

		text = Play.More("press w", "press return", "wait 0.5", "press s", "press return", "wait 0.5");
		Assert.Contains("play MenuSounds_10 [", text);
		Assert.False(OscReceiver.usingGyro);
		Assert.Contains("play MenuSounds_4 [", text);
		Assert.Contains("play MenuSounds_0 [", Play.After(text, "play MenuSounds_4 ["));

		text = Play.More("press s", "press s", "press return", "wait 0.5", "press escape", "wait 0.5", "press s");
		Assert.Contains("play MenuSounds_5 [", Play.After(text, "play MenuSounds_8 ["));
	}
}
