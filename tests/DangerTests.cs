using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Health, death, velociraptors, battle music and the shotgun.
public class DangerTests
{
	static LifeControl Life () { return GameObject.Find("Main Camera").GetComponent<LifeControl>(); }

	static Transform Raptor (float x, float z)
	{
		Transform raptor = null;
		foreach (Transform each in GameObject.Find("Velicoraptors").transform)
			raptor = each;
		raptor.position = new Vector3(x, 0, z);
		return raptor;
	}

	static int Raptors ()
	{
		int count = 0;
		foreach (Transform raptor in GameObject.Find("Velicoraptors").transform)
			count++;
		return count;
	}

	[Fact]
	public async Task HitsScreamAndQuickenTheHeartAndBreathUntilHealthComesBack ()
	{
		Play.Run("Intro", "wait 0.5");
		Life().changeHealth(-10);
		string text = Play.More("wait 0.5", "listen", "wait 2.2");
		Assert.Matches(@"play hurtSounds_(\d+) [^$]*play heartbeatSound \[Sound\][^$]*hear heartbeatSound \[Sound\] vol 1 pitch 0.85", text);
		Assert.Matches(@"play breathStage1_", text);
		string first = Regex.Match(text, @"play hurtSounds_(\d+) ").Groups[1].Value;
		Life().changeHealth(-50);
		text = Play.More("wait 1.5", "listen");
		Assert.Matches(@"hear heartbeatSound \[Sound\] vol 1 pitch 1.35", text);
		Assert.DoesNotContain("play hurtSounds_" + first + " ", text);
		Assert.Matches(@"play hurtSounds_\d+ [^$]*play breathStage3_", text);
		Assert.Equal(40, Life().health);
		Play.More("wait 2.5");
		Assert.InRange(Life().health, 42, 46);
		text = Play.More("wait 15", "wait 2.5", "listen");
		Assert.Equal(100, Life().health);
		Assert.DoesNotContain("hear heartbeatSound", text);
		Assert.DoesNotContain("hear breathStage", text);

		// With one hurt sound and one breath, and from an odd health, back to 100 and quiet.
		Play.Run("Intro", "wait 0.5");
		CharacterSounds sounds = GameObject.Find("Main Camera").GetComponent<CharacterSounds>();
		sounds.hurtSounds = new[] { sounds.hurtSounds[0] };
		sounds.breathStage1 = new[] { sounds.breathStage1[0] };
		await Task.Run(() => { Life().changeHealth(-1); text = Play.More("wait 6", "listen"); }).WaitAsync(System.TimeSpan.FromSeconds(30));
		Assert.Matches(@"play hurtSounds_0 [^$]*play breathStage1_0 ", text);
		Assert.Equal(100, Life().health);
		Assert.DoesNotContain("hear heartbeatSound", text);
	}

	[Fact]
	public void ARaptorsKillSilencesTheRaptorsAndTheLevelStartsAgain ()
	{
		Play.Run("Game", "wait 2.5");
		string text = "";
		for (int i = 0; i < 3; i++)
		{
			Life().changeHealth(-40, "Velicoraptor");
			text += Play.More("wait 0.3");
		}
		text += Play.More("wait 5");
		Assert.Matches(@"DEAD![^$]*play chewingSounds \[Sound\] vol 0.7[^$]*play deadSound_\d+ [^$]*play fallSound_\d+ ", text);
		Assert.Matches(@"play deadMusic \[Music\] vol 1 at Character", text);
		Assert.DoesNotMatch(@"\[Dinosaur\]", Play.After(text, "DEAD!"));
		text = Play.More("wait 11");
		Assert.Contains("play introsequenceShort [Sound]", text);
		Assert.Equal(100, Life().health);

		// Killed at one bite, before any heartbeat.
		Life().changeHealth(-120, "Velicoraptor");
		text = Play.More("wait 0.5");
		Assert.Matches(@"DEAD![^$]*play deadSound_\d+ [^$]*play fallSound_\d+ ", text);
		Assert.DoesNotContain("play heartbeatSound", text);
	}

	[Fact]
	public void ARaptorGrowsAggressiveChasesBitesAndBacksOff ()
	{
		string text = Play.Run("Intro", "wait 6.5");
		Assert.Matches(@"play walkSounds_\d+ \[Dinosaur\][^$]*play gruntSounds_\d+ \[Dinosaur\]", text);
		Transform raptor = Raptor(0, -12);
		text = Play.More("wait 1.5");
		Assert.Matches(@"play attentionSounds_\d+ \[Dinosaur\][^$]*play (run|roar)Sounds_\d+ \[Dinosaur\]", text);
		Assert.Matches(@"play attackSounds_\d+ \[Dinosaur\]", text);
		Assert.Equal(60, Life().health);
		Play.More("wait 1.5");
		Assert.Equal(60, Life().health);
		Assert.True(Vector3.Distance(raptor.position, Vector3.zero) > 1.1f);
	}

	[Fact]
	public void ARaptorTurnsBackFromTheRestrictedArea ()
	{
		Play.Run("Intro", "wait 0.5");
		Transform raptor = Raptor(61.5f, -100);
		raptor.rotation = Quaternion.Euler(0, 90, 0);
		Play.More("wait 0.5");
		Assert.InRange(raptor.position.x, 55, 61);
	}

	[Fact]
	public void ARaptorLeavesThePlayerAloneInsideTheShed ()
	{
		Play.Run("Intro", "hold w 5.2");
		Transform raptor = Raptor(0, 26);
		Play.More("wait 3");
		Assert.Equal(100, Life().health);
		Assert.Equal(26, raptor.position.z);
	}

	[Fact]
	public void ARaptorMadeInASafezoneIsReplaced ()
	{
		Play.Run("Intro", "wait 0.5");
		GameObject raptor = Object.Instantiate(Resources.Load("Velicoraptor")) as GameObject;
		raptor.transform.parent = GameObject.Find("Velicoraptors").transform;
		raptor.name = "Velicoraptor";
		raptor.transform.position = new Vector3(0, 0, -55);
		Play.More("wait 0.1");
		Assert.True(raptor == null);
		Assert.Equal(4, Raptors());
	}

	[Fact]
	public void BattleMusicFadesInNearARaptorAndOutAwayFromIt ()
	{
		Play.Run("Intro", "wait 0.5");
		Transform raptor = Raptor(0, -20);
		string text = Play.More("wait 0.5", "listen");
		Assert.Matches(@"play battleMusic \[Sound\] vol 0 at Character[^$]*hear battleMusic \[Sound\] vol 0.12", text);
		raptor.position = new Vector3(0, 0, -100);
		text = Play.More("wait 0.5", "listen");
		Assert.Matches(@"hear battleMusic \[Sound\] vol 0.0[0-9]", text);
		text = Play.More("wait 1", "listen");
		Assert.DoesNotContain("hear battleMusic", text);

		foreach (Transform each in GameObject.Find("Velicoraptors").transform)
			Object.Destroy(each.gameObject);
		Assert.DoesNotContain("battleMusic", Play.More("wait 0.5"));
	}

	[Fact]
	public void TheShotgunFiresOnlyOnceTakenAndTheThirdHitKillsARaptor ()
	{
		string text = Play.Run("Game", "wait 2", "press mouse 0", "hold w 5.2", "hold w 0.6");
		Assert.DoesNotContain("shotSound", text);
		Transform raptor = Raptor(0.5f, 45);
		text = Play.More("press e", "press mouse 0", "wait 0.5");
		Assert.Matches(@"play shotSound \[Sound\] vol 1 at Main Camera[^$]*play attentionSounds_\d+ \[Dinosaur\]", text);
		text = Play.More("mouse 1 0 0.02", "press mouse 0", "wait 0.5");
		Assert.Contains("play shotSound", text);
		Assert.DoesNotContain("attentionSounds", text);
		text = Play.More("mouse -1 0 0.02", "press mouse 0", "wait 0.5", "press mouse 0", "wait 2.1");
		Assert.Matches(@"play attentionSounds_\d+ [^$]*play deathSounds_\d+ \[Dinosaur\]", text);
		Assert.True(raptor == null);
		Assert.Equal(3, Raptors());
	}
}
