/*
 * Checks the pause menu over a running level, and the iPod link that the game drives with OSC
 * messages over UDP. The test binds a local socket where the game replies and sends packets to the
 * game's port. Packet builds the exact bytes of a message, Send posts one and pauses so the game
 * can read it, and Receives waits for one reply and compares it byte for byte.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// The pause menu, and the iPod's head tracking over OSC: the iPod's stand-in is a UDP socket on this machine.
public class PauseAndIPodTests
{
	[Fact]
	public void EscapePausesTheLevelUnderTheMenusMusic ()
	{
		string text = Play.Run("Intro", "wait 3", "press escape", "wait 2.5", "hold d 1", "mouse 3 0 0.2", "listen");
		Assert.Matches(@"3.02 play musicStart \[Menu\] vol 0.1 at PlayingAudio[^$]*3.02 play MenuSounds_8 \[Menu\][^$]*3.02 play musicLoop \[Menu\]", text);
		// Time.time stays at the moment of pausing, so the level's clock is stopped while the menu
		// is open.
		Assert.Equal(3.02f, Time.time, 2);
		Assert.DoesNotContain("Footstep", Play.After(text, "MenuSounds_8"));
		Assert.DoesNotContain("hear jungleAmbience", text);
		Assert.Equal(Vector3.zero, GameObject.Find("Character").transform.rotation.eulerAngles);
		Assert.Equal(0, GameObject.Find("Character").transform.position.x);

		text = Play.More("press s", "press s", "press s", "press s", "press return", "wait 0.2");
		// Four downs from the first item wrap round three items, and return on the explanation
		// item plays it at 0.4.
		Assert.Matches(@"play MenuSounds_5 \[Menu\][^$]*play MenuSounds_3 \[Menu\][^$]*play MenuSounds_0 \[Menu\][^$]*play MenuSounds_5 \[Menu\][^$]*play MenuSounds_6 \[Menu\] vol 0.4", text);
		text = Play.More("press w", "press return", "listen", "hold w 1");
		Assert.Contains("play jungleAmbience [Jungle]", text);
		Assert.Contains("hear jungleAmbience", text);
		Assert.Contains("Footstep", text);
		Assert.True(Time.time > 4);

		text = Play.More("press escape", "wait 0.1", "press escape", "hold w 0.5");
		Assert.Contains("Footstep", Play.After(text, "play MenuSounds_8"));
		text = Play.More("press escape", "press s", "press w");
		Assert.Matches(@"play MenuSounds_8 [^$]*play MenuSounds_5 [^$]*play MenuSounds_0 ", text);
		// Up from the first item wraps to the exit item, and once it quits Play.More runs no
		// further commands.
		Play.More("press w", "press return");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// OSC layout: the padded address, then a padded type-tag string starting with a comma, then
	/// the arguments in tag order; ints and floats take four bytes each, reversed from
	/// BitConverter's little-endian order on common hosts into big-endian.
	/// </summary>
	static byte[] Packet (string address, params object[] values)
	{
		List<byte> bytes = new List<byte>();
		string tags = ",";
		List<byte> arguments = new List<byte>();
		foreach (object value in values)
		{
			tags += value is int ? "i" : value is float ? "f" : "s";
			if (value is string)
				Pad(arguments, (string)value);
			else
			{
				byte[] b = value is int ? BitConverter.GetBytes((int)value) : BitConverter.GetBytes((float)value);
				Array.Reverse(b);
				arguments.AddRange(b);
			}
		}
		Pad(bytes, address);
		Pad(bytes, tags);
		bytes.AddRange(arguments);
		return bytes.ToArray();
	}

	static void Pad (List<byte> bytes, string text)
	{
		bytes.AddRange(Encoding.ASCII.GetBytes(text));
		// Always adds one to four zero bytes, so the text ends null-terminated on a multiple of
		// four: /gyro takes 5 + 3 bytes and /controlIP 10 + 2.
		bytes.AddRange(new byte[4 - text.Length % 4]);
	}

	static void Send (UdpClient iPod, params object[] message)
	{
		byte[] packet = Packet((string)message[0], message[1..]);
		iPod.Send(packet, packet.Length, "127.0.0.1", 10000);
		// The pause gives the game time to take the packet before the next command runs.
		System.Threading.Thread.Sleep(100);
	}

	static void Receives (UdpClient iPod, string address, params object[] values)
	{
		IPEndPoint from = null;
		Assert.Equal(Packet(address, values), iPod.Receive(ref from));
	}

	[Fact]
	public void TheIPodConnectsCalibratesAndTurnsTheCamera ()
	{
		using (UdpClient iPod = new UdpClient(new IPEndPoint(IPAddress.Loopback, 8080)))
		{
			// A missing reply makes Receive throw after three seconds instead of hanging the run.
			iPod.Client.ReceiveTimeout = 3000;
			Play.Run("Game", "wait 0.1");
			OscReceiver.usingGyro = true;
			Application.LoadLevel("Game");
			Play.More("wait 0.04");
			OscReceiver.usingGyro = true;

			Send(iPod, "/controlIP", "127.0.0.1");
			Receives(iPod, "/receiveConnect", 1);
			Send(iPod, "/gyro", 0f, 0f, 0f, 0.5f, 0f, 0.1f);
			string text = Play.More("wait 2");
			Assert.Contains("play calibrated [Sound]", text);
			Assert.Equal(0, GameObject.Find("Character").transform.position.z);

			Send(iPod, "/gyro", 0f, 0f, 0f, 0.1f, 0f, 0.2f);
			text = Play.More("hold c 0.1");
			Receives(iPod, "/control/runScript", "gyro.setReferenceAttitude();");
			Assert.True(OscReceiver.calibrated);
			Send(iPod, "/gyro", 0f, 0f, 0f, 0.2f, 0f, 0.45f);
			text += Play.More("wait 0.1", "show Main Camera", "hold w 1");
			Assert.Contains("Main Camera at (0.00, 0.00, 0.00) angles (36.00, 270.00, 0.00)", text);
			Assert.Contains("play ipodControl [Sound]", text);
			Assert.True(GameObject.Find("Character").transform.position.z > 4);

			// Three malformed gyro messages, one short a value, one with an int and one with a
			// string, must leave the camera where it was.
			Send(iPod, "/gyro", 0f, 0f, 0f, 0.3f, 0f);
			Send(iPod, "/gyro", 0f, 0f, 0f, 0.3f, 1, 0.5f);
			Send(iPod, "/gyro", 0f, 0f, 0f, 0.3f, "x", 0.5f);
			Assert.Contains("angles (36.00, 270.00, 0.00)", Play.More("wait 0.1", "show Main Camera"));

			Application.LoadLevel("Menu");
			Play.More("wait 0.04");
			Receives(iPod, "/closeConnect", 1);
		}
	}
}
