/*
 * Removes the GameObject it sits on as soon as the component wakes, so that object does not
 * outlive the frame it starts in.
 */
using UnityEngine;

// ---------------------------------------------------------------------
// class : NcDontActive
// 
// Desc. : 
// ---------------------------------------------------------------------

public class NcDontActive : NcEffectBehaviour
{

	// ---------------------------------------------------------------------
	// Name : NcDontActive ()
	// Desc : constructor
	// ---------------------------------------------------------------------
	public NcDontActive ()
	{
	}
	
	// ---------------------------------------------------------------------
	// Name : Awake ()
	// Desc : contatruct func
	// ---------------------------------------------------------------------
    void Awake()
    {
        // Destroy removes the whole GameObject, not just this component, and Unity completes it
        // after the current update loop.
        Destroy(gameObject) ;
    }

	// ---------------------------------------------------------------------
	// Name : OnEnable ()
	// Desc : 
	// ---------------------------------------------------------------------
	void OnEnable ()
	{
	}
}
