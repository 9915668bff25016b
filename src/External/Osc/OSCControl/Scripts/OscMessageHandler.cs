/*
 * Declares the callback signature used to hand one received OscMessage to a listener.
 */
using UnityEngine;
using System.Net.Sockets;

public delegate void OscMessageHandler( OscMessage oscM );
