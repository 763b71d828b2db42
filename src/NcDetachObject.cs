/*
 * Holds a link to another GameObject and relays effect-speed and activation changes to it through
 * NsEffectManager. Create attaches the component to a parent object and sets the link, and the two
 * overrides then forward calls to the linked object.
 */
using UnityEngine;

// ---------------------------------------------------------------------
// class : NcDetachObject
// 
// Desc. : 
// ---------------------------------------------------------------------

public class NcDetachObject : NcEffectBehaviour
{
	public	 GameObject	m_LinkGameObject	= null;

	// ---------------------------------------------------------------------
	// Name : NcDetachObject ()
	// Desc : constructor
	// ---------------------------------------------------------------------
	public NcDetachObject()
	{
	}
	
	// ---------------------------------------------------------------------
	// Name : Create ()
	// Desc : static create func.
	// ---------------------------------------------------------------------
    public static NcDetachObject Create(GameObject parentObj, GameObject linkObject)
    {
        // AddComponent puts a new instance on parentObj; the link is assigned only after
        // AddComponent returns.
        NcDetachObject attachObject = parentObj.AddComponent<NcDetachObject>();
		attachObject.m_LinkGameObject	= linkObject;

        return attachObject;
    }

	// ---------------------------------------------------------------------
	// Name : OnUpdateEffectSpeed ()
	// Desc : message handler
	// ---------------------------------------------------------------------
    public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
		// Speed changes are passed on only at runtime; when bRuntime is false, this handler does
		// nothing.
		if(true == bRuntime)
		{
			NsEffectManager.AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate) ;
		}
	}

	// ---------------------------------------------------------------------
	// Name : OnSetActiveRecursively ()
	// Desc : 
	// ---------------------------------------------------------------------
    public override void OnSetActiveRecursively( bool bActive )
	{
		// When no link is set, activation changes are ignored instead of being forwarded.
		if(null != m_LinkGameObject )
		{
	        NsEffectManager.SetActiveRecursively(m_LinkGameObject, bActive) ;
		}
    }
}
