/*
 * Holds one OSC message's address and its argument list, created empty.
 */
using System.Collections;

public class OscMessage {
	
	public string Address;
	public ArrayList Values;
	
	public OscMessage () {
		Values = new ArrayList();
	}
}
