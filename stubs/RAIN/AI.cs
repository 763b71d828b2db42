// Stand-in for RAIN AI (Rival Theory): the AI of a rig (its body and mind) and the AIRig component that holds it.
using RAIN.Minds;
using UnityEngine;

namespace RAIN.Core
{
	public class AI
	{
		RAINMind mind;

		/// <summary>The GameObject the AI drives: the rig's own GameObject.</summary>
		public GameObject Body { get; set; }

		public RAINMind Mind
		{
			get { return mind; }
			set { mind = value; if (mind != null) mind.AI = this; }
		}

		/// <summary>One decision tick: the mind runs its behaviour tree once.</summary>
		public void Think()
		{
			if (mind != null) mind.Think();
		}
	}

	/// <summary>Holds an AI with a BasicMind. It does not tick itself: the owner calls AI.Think().</summary>
	public class AIRig : MonoBehaviour
	{
		AI ai;

		public AI AI
		{
			get
			{
				// Each rig makes its own AI (a private field: Instantiate does not copy it to a clone).
				if (ai == null) ai = new AI { Body = gameObject, Mind = new BasicMind() };
				return ai;
			}
		}

		public void AIAwake()
		{
			AI.Body = gameObject;
		}

		/// <summary>Builds the mind's tree (action instances for this AI) so that asset errors show at start.</summary>
		public void AIStart()
		{
			if (AI.Mind != null) AI.Mind.Prepare();
		}
	}
}
