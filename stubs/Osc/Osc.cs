// A small working replacement of the OSC library that src/OscReceiver.cs calls: OSC 1.0 messages
// (padded address and type-tag strings, big-endian int32 'i' and float32 'f', padded strings 's') over UDP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class UDPPacketIO
{
	private string remoteHost;
	private int remotePort;
	private int localPort;
	private UdpClient receiver;
	private UdpClient sender;

	public UDPPacketIO (string remoteHost, int remotePort, int localPort)
	{
		this.remoteHost = remoteHost;
		this.remotePort = remotePort;
		this.localPort = localPort;
	}

	internal void Open ()
	{
		receiver = new UdpClient(new IPEndPoint(IPAddress.Any, localPort));
	}

	internal byte[] Receive ()
	{
		IPEndPoint from = null;
		return receiver.Receive(ref from);
	}

	// The remote host is resolved only when sending.
	internal void Send (byte[] packet)
	{
		if (sender == null)
			sender = new UdpClient();
		sender.Send(packet, packet.Length, remoteHost, remotePort);
	}

	internal void Close ()
	{
		if (receiver != null)
			receiver.Close();
		if (sender != null)
			sender.Close();
	}
}

public class Osc
{
	private UDPPacketIO io;
	private Dictionary<string, OscMessageHandler> handlers = new Dictionary<string, OscMessageHandler>();
	private Thread listener;
	private volatile bool running;

	public Osc (UDPPacketIO io)
	{
		this.io = io;
	}

	// The first handler starts receiving in the background.
	public void SetAddressHandler (string address, OscMessageHandler handler)
	{
		lock (handlers)
			handlers[address] = handler;
		if (listener == null)
		{
			io.Open();
			running = true;
			listener = new Thread(Listen);
			listener.IsBackground = true;
			listener.Start();
		}
	}

	public void Send (OscMessage message)
	{
		io.Send(Encode(message));
	}

	public void Cancel ()
	{
		running = false;
		io.Close();
	}

	private void Listen ()
	{
		while (running)
		{
			byte[] packet;
			try
			{
				packet = io.Receive();
			}
			catch (Exception)
			{
				return;
			}
			List<OscMessage> messages = new List<OscMessage>();
			Decode(packet, 0, packet.Length, messages);
			foreach (OscMessage message in messages)
			{
				OscMessageHandler handler;
				lock (handlers)
					handlers.TryGetValue(message.Address, out handler);
				try
				{
					if (handler != null)
						handler(message);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.Log("Exception in Osc handler for " + message.Address + ": " + e.Message);
				}
			}
		}
	}

	// The first word is the address; each further word an int, a float or else a string,
	// and a word that starts with a double quote begins a string that runs to the closing quote or the end.
	public static OscMessage StringToOscMessage (string text)
	{
		OscMessage message = new OscMessage();
		int i = 0;
		bool first = true;
		while (i < text.Length)
		{
			if (text[i] == ' ')
			{
				i++;
				continue;
			}
			object value;
			if (text[i] == '"' && !first)
			{
				int end = text.IndexOf('"', i + 1);
				if (end < 0)
					end = text.Length;
				value = text.Substring(i + 1, end - i - 1);
				i = end + 1;
			}
			else
			{
				int end = text.IndexOf(' ', i);
				if (end < 0)
					end = text.Length;
				string word = text.Substring(i, end - i);
				i = end;
				int n;
				float f;
				if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					value = n;
				else if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
					value = f;
				else
					value = word;
			}
			if (first)
				message.Address = (string)value;
			else
				message.Values.Add(value);
			first = false;
		}
		return message;
	}

	private static byte[] Encode (OscMessage message)
	{
		List<byte> bytes = new List<byte>();
		StringBuilder tags = new StringBuilder(",");
		List<byte> arguments = new List<byte>();
		foreach (object value in message.Values)
		{
			if (value is int)
			{
				tags.Append('i');
				arguments.AddRange(BigEndian(BitConverter.GetBytes((int)value)));
			}
			else if (value is float)
			{
				tags.Append('f');
				arguments.AddRange(BigEndian(BitConverter.GetBytes((float)value)));
			}
			else
			{
				tags.Append('s');
				AddString(arguments, Convert.ToString(value, CultureInfo.InvariantCulture));
			}
		}
		AddString(bytes, message.Address);
		AddString(bytes, tags.ToString());
		bytes.AddRange(arguments);
		return bytes.ToArray();
	}

	private static void AddString (List<byte> bytes, string text)
	{
		bytes.AddRange(Encoding.ASCII.GetBytes(text));
		int padding = 4 - text.Length % 4;
		for (int i = 0; i < padding; i++)
			bytes.Add(0);
	}

	private static byte[] BigEndian (byte[] bytes)
	{
		if (BitConverter.IsLittleEndian)
			Array.Reverse(bytes);
		return bytes;
	}

	// A message, or a bundle of them; what can't be read is dropped.
	private static void Decode (byte[] packet, int start, int end, List<OscMessage> messages)
	{
		int i = start;
		string address = ReadString(packet, ref i, end);
		if (address == "#bundle")
		{
			i += 8;
			while (i + 4 <= end)
			{
				int size = ReadInt(packet, ref i);
				if (size < 0 || i + size > end)
					return;
				Decode(packet, i, i + size, messages);
				i += size;
			}
			return;
		}
		if (address == null || !address.StartsWith("/"))
			return;
		OscMessage message = new OscMessage();
		message.Address = address;
		string tags = i < end ? ReadString(packet, ref i, end) : ",";
		if (tags == null || !tags.StartsWith(","))
			return;
		foreach (char tag in tags.Substring(1))
		{
			if (tag == 's' && i < end)
				message.Values.Add(ReadString(packet, ref i, end));
			else if (tag == 'i' && i + 4 <= end)
				message.Values.Add(ReadInt(packet, ref i));
			else if (tag == 'f' && i + 4 <= end)
				message.Values.Add(BitConverter.ToSingle(BitConverter.GetBytes(ReadInt(packet, ref i)), 0));
			else
				break;
		}
		messages.Add(message);
	}

	private static string ReadString (byte[] packet, ref int i, int end)
	{
		int zero = Array.IndexOf(packet, (byte)0, i, end - i);
		if (zero < 0)
			return null;
		string text = Encoding.ASCII.GetString(packet, i, zero - i);
		i = zero + 4 - (zero % 4);
		return text;
	}

	private static int ReadInt (byte[] packet, ref int i)
	{
		int value = (packet[i] << 24) | (packet[i + 1] << 16) | (packet[i + 2] << 8) | packet[i + 3];
		i += 4;
		return value;
	}
}
