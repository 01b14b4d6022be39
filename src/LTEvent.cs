/**
 * Class to help abstract event data into one-off events.
 */
using System;

/// <summary>
/// Pairs an integer id with a payload of any type; value types are boxed.
/// </summary>
public class LTEvent {
	public int id;
	public System.Object data;



	public LTEvent(int id, System.Object data) {
		this.id = id;
		this.data = data;
	}
}
