// Stand-in for RAIN AI (Rival Theory): minds; BasicMind interprets a BTAsset's selector/sequence/action nodes.
using System;
using System.Collections.Generic;
using System.Reflection;
using RAIN.Action;
using RAIN.BehaviorTrees;
using RAIN.Core;

namespace RAIN.Minds
{
	public class RAINMind
	{
		internal AI AI;

		internal virtual void Prepare() { }

		internal virtual void Think() { }
	}

	public class BasicMind : RAINMind
	{
		static readonly Dictionary<string, Type> actionTypes = new Dictionary<string, Type>();

		// Per-AI state of each node: the action instance of a leaf and whether it is running, or
		// the child a composite resumes at after a RUNNING result.
		class NodeState
		{
			public RAINAction action;
			public bool running;
			public int runningChild = -1;
		}

		NodeState[] states;

		BTAsset tree;

		/// <summary>
		/// bindings are ignored in this stub, whereas RAIN uses them to fill the tree's binding
		/// nodes with other behavior trees.
		/// </summary>
		public void SetBehavior(BTAsset behavior, List<BTAssetBinding> bindings)
		{
			tree = behavior;
			states = null;
		}

		internal override void Prepare()
		{
			if (states != null || tree == null || tree.nodes == null || tree.nodes.Length == 0) return;
			BTNode[] nodes = tree.nodes;
			NodeState[] built = new NodeState[nodes.Length];
			for (int i = 0; i < nodes.Length; i++)
			{
				BTNode node = nodes[i];
				built[i] = new NodeState();
				if (node.type == "action")
				{
					built[i].action = (RAINAction)Activator.CreateInstance(FindActionType(node.actionClass));
				}
				else if (node.type == "selector" || node.type == "sequence")
				{
					foreach (int child in node.children ?? new int[0])
					{
						if (child <= i || child >= nodes.Length)
							throw new InvalidOperationException("BTAsset " + tree.name + ": node " + i + " has a bad child index " + child);
					}
				}
				else
				{
					throw new InvalidOperationException("BTAsset " + tree.name + ": node " + i + " has unknown type '" + node.type + "'");
				}
			}
			states = built;
		}

		internal override void Think()
		{
			Prepare();
			if (states != null) Run(0);
		}

		RAINAction.ActionResult Run(int index)
		{
			BTNode node = tree.nodes[index];
			NodeState state = states[index];
			if (node.type == "action")
			{
				if (!state.running)
				{
					state.action.Start(AI);
					state.running = true;
				}
				RAINAction.ActionResult result = state.action.Execute(AI);
				if (result != RAINAction.ActionResult.RUNNING)
				{
					state.action.Stop(AI);
					state.running = false;
				}
				return result;
			}

			// A selector stops at the first SUCCESS, a sequence at the first FAILURE.
			bool selector = node.type == "selector";
			RAINAction.ActionResult stopAt = selector ? RAINAction.ActionResult.SUCCESS : RAINAction.ActionResult.FAILURE;
			int[] children = node.children ?? new int[0];
			int first = state.runningChild >= 0 ? state.runningChild : 0;
			state.runningChild = -1;
			for (int c = first; c < children.Length; c++)
			{
				RAINAction.ActionResult result = Run(children[c]);
				if (result == RAINAction.ActionResult.RUNNING)
				{
					state.runningChild = c;
					return result;
				}
				if (result == stopAt) return result;
			}
			return selector ? RAINAction.ActionResult.FAILURE : RAINAction.ActionResult.SUCCESS;
		}

		static Type FindActionType(string name)
		{
			Type found;
			if (name != null && actionTypes.TryGetValue(name, out found)) return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type type in types)
				{
					if (type != null && (type.Name == name || type.FullName == name) && !type.IsAbstract && typeof(RAINAction).IsAssignableFrom(type))
					{
						actionTypes[name] = type;
						return type;
					}
				}
			}
			throw new InvalidOperationException("BTAsset: no RAINAction class named '" + name + "'");
		}
	}
}
