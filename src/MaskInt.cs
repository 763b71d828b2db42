/*
 * Stores an int plus a random 1000-9999 mask chosen by Set; Get subtracts it.
 */
using UnityEngine;

public struct MaskInt {
	public int storedValue;

	public int mask;

	public int Get () {
		if (mask != 0) {
			return storedValue - mask;
		}
		return storedValue;
	}
	
	public void Set( int newValue ) {
		mask = Random.Range( 1000, 10000 );
		storedValue = newValue + mask;
	}
}
