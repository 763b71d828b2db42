// Stand-in for RAIN AI (Rival Theory): the base of the game's behaviour-tree actions and their marker attribute.
using System;
using RAIN.Core;

namespace RAIN.Action
{
	/// <summary>A behaviour-tree leaf: Start when the node is entered, Execute each tick, Stop when it completes.</summary>
	public class RAINAction
	{
		public enum ActionResult { SUCCESS, FAILURE, RUNNING }

		public virtual void Start(AI ai) { }

		public virtual ActionResult Execute(AI ai) { return ActionResult.SUCCESS; }

		public virtual void Stop(AI ai) { }
	}

	/// <summary>Marks a class as an action a behaviour tree may name.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class RAINActionAttribute : Attribute
	{
		public RAINActionAttribute() { }
	}
}
