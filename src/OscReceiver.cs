/*
 * Receives gyro orientation over OSC via UDP and applies it to this transform. Start opens the
 * listener and registers two handlers. /gyro messages are validated and queued under a lock.
 * /controlIP opens a second Osc link to the address it carries and marks the device found. Update
 * drains the queue only while the static usingGyro flag is set, and rotates the transform once
 * calibrated. Calibrate stores the negated current angles as offsets.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

public class OscReceiver : MonoBehaviour
{
	private Osc oscHandler;
	public  static string RemoteIp;

	private static float gyroX;
	private static float gyroY;
	private static float gyroZ;

	private static float camX;
	private static float camY;
	private static float camZ;

	public static bool calibrated;
	public static bool usingGyro;

	private static bool initReset;

	/// <summary>
	/// The control link uses this port for both sending and listening.
	/// </summary>
	private int SendToPort = 8080;
	private int ListenerPort = 10000;

	private static bool ipodFound = false;

	/// <summary>
	/// Static so the static Calibrate and OSCSend can reach it.
	/// </summary>
	private static Osc oscControlHandler = null;

	private Queue<OscMessage> messageQueue = new Queue<OscMessage>();
	
	~OscReceiver()
	{
		if (oscHandler != null)
		{
			oscHandler.Cancel();
		}
		oscHandler = null;
		GC.Collect();
	}
	
	void Start()
	{
		RemoteIp = GetLocalIPAdress();
		// Loopback or a failed lookup turns gyro mode off, but the listener is still created
		// below.
		if(RemoteIp == "127.0.0.1" || RemoteIp == "NoNet")
		{
			print ("It seems like you are not connected to a network");
			print ("Please make sure that your iPod or iPhone is connected to the same wifi network as you computer");
			usingGyro = false;
		}
		else
		{
			print(RemoteIp);
		}
		UDPPacketIO udp = new UDPPacketIO(RemoteIp, SendToPort, ListenerPort);
		oscHandler = new Osc(udp);
		oscHandler.SetAddressHandler("/gyro", EnqueueSkeletonUpdate);
		oscHandler.SetAddressHandler("/controlIP", getControlIP);
	}
	
	void Update()
	{
		if (usingGyro)
		{
			HandleUpdates();
		}
	}

	void OnDisable ()
	{
		if (oscHandler != null)
		{
			Debug.Log("Closing OSC UDP socket in OnDisable");
			oscHandler.Cancel();
			oscHandler = null;
		}
		if (oscControlHandler != null)
		{
			// Tells the remote side the link is closing before cancelling it.
			OSCSend ("/closeConnect 1");
			oscControlHandler.Cancel ();
			oscControlHandler = null;
		}
	}
	
	private void EnqueueSkeletonUpdate(OscMessage msg)
	{
		// HandleUpdates casts values 3–5 to float without checks, so only messages passing this
		// test are queued.
		if (msg.Values == null || msg.Values.Count < 6 || !(msg.Values[3] is float) || !(msg.Values[4] is float) || !(msg.Values[5] is float))
		{
			return;
		}
		lock (messageQueue)
		{
			messageQueue.Enqueue(msg);
		}
	}

	private void Debugger (OscMessage msg)
	{
		Debug.Log ((string)msg.Values [0]);
	}

	private void getControlIP (OscMessage msg)
	{
		if (msg.Values != null && msg.Values.Count > 0 && msg.Values [0] is string)
		{
			string value = (string) msg.Values [0];
			Debug.Log (value);
			// Uses SendToPort as both ports, matching the control device's port.
			UDPPacketIO udp = new UDPPacketIO (value, SendToPort, SendToPort);
			if (oscControlHandler != null)
				oscControlHandler.Cancel ();
			oscControlHandler = new Osc(udp);
			OSCSend ("/receiveConnect 1");
			ipodFound = true;
		}
	}


	private void HandleUpdates()
	{
		lock (messageQueue)
		{
			while (messageQueue.Count > 0)
			{
				OscMessage msg = messageQueue.Dequeue();
				// Order maps value 3 to X, 5 to Y and 4 to Z.
				gyroX = (float) msg.Values[3];
				gyroY = (float) msg.Values[5];
				gyroZ = (float) msg.Values[4];
	
				if (Input.GetKey("c"))
				{
					Calibrate();
				}
				if (calibrated)
				{
	
					// Lerp with t = 1 yields the target rotation outright; each sum counts as a
					// fraction of a turn, so 0.25 gives 90 degrees, and Y is negated.
					transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler((gyroX + camX) * 360, (gyroY + camY) * -360, (gyroZ + camZ) * 360), 1);
				}
			}
		}
	}

	public static void Calibrate ()
	{
		if (ipodFound)
		{
			calibrated = true;
			// The reference-attitude script is sent only on the first calibration.
			if(initReset == false)
			{
				OSCSend ("/control/runScript \"gyro.setReferenceAttitude();");
				initReset = true;
			}
			// Negated offsets make gyro + cam zero at this moment, so the present pose becomes the
			// zero rotation.
			camY = -1 * gyroY;
			camX = -1 * gyroX;
			camZ = -1 * gyroZ;
		}
	}
	
	private string GetLocalIPAdress()
	{
		try
		{
			IPAddress[] ips;
			// Returns the first address found; no addresses or any exception yields "NoNet".
			ips = Dns.GetHostAddresses(Dns.GetHostName());
			foreach(IPAddress ip in ips)
			{
				return ip.ToString();
			}
		}
		catch
		{
			
		}
		return "NoNet";
	}

	private static void OSCSend (string text)
	{
		OscMessage message;
		message = Osc.StringToOscMessage(text);
		// oscControlHandler exists only after getControlIP: Calibrate sends only once ipodFound is
		// set, and OnDisable sends only when it is not null.
		oscControlHandler.Send(message);
	}
}
