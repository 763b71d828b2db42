// Stand-in for RAIN AI (Rival Theory): the behaviour-tree asset, held as plain data.
//
// Data format (a Resources JSON asset, filled by JsonUtility like any ScriptableObject):
//   { "m_Script": "BTAsset",
//     "nodes": [
//       { "type": "selector", "children": [1, 4] },                  <- node 0 is the root
//       { "type": "sequence", "children": [2, 3] },
//       { "type": "action", "actionClass": "OffenseDetect" },
//       { "type": "action", "actionClass": "ShootAction" },
//       { "type": "action", "actionClass": "FaceupMatchupMovement" } ] }
// - "selector": runs its children in order until one gives SUCCESS (or RUNNING); FAILURE if all fail.
// - "sequence": runs its children in order until one gives FAILURE (or RUNNING); SUCCESS if all succeed.
//   A detect action as a sequence's first child is its guard.
// - "action": a leaf; "actionClass" is the name of a RAINAction class (searched in every loaded assembly).
// - "children" holds indices into "nodes", each greater than the parent's own index (so no loops).
//   Other keys (e.g. "name", "comment") are ignored.
using System;
using UnityEngine;

namespace RAIN.BehaviorTrees
{
	[Serializable]
	public class BTNode
	{
		public string type;
		public string actionClass;
		public int[] children;
	}

	public class BTAsset : ScriptableObject
	{
		public BTNode[] nodes;
	}

	/// <summary>Binds a named sub-tree asset into a tree; the game passes an empty list.</summary>
	public class BTAssetBinding
	{
	}
}
