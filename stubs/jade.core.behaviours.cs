// Stand-in for the JADE platform (jade.core.behaviours): what an agent runs, one action() a step. Not JADE itself.
using System.Collections.Generic;
using jade.core;

namespace jade.core.behaviours
{
	public abstract class Behaviour
	{
		protected Agent myAgent;
		internal Behaviour parent;
		/// <summary>Not scheduled before this time (ms), unless a message comes; 0: runnable.</summary>
		internal long blockedUntil;
		/// <summary>A block that only a message ends.</summary>
		internal const long FOREVER = long.MaxValue / 4;

		public Behaviour()
		{
		}

		public Behaviour(Agent a)
		{
			myAgent = a;
		}

		internal static long now()
		{
			return System.Environment.TickCount64;
		}

		internal virtual void setAgent(Agent a)
		{
			myAgent = a;
		}

		public abstract void action();

		public abstract bool done();

		public virtual int onEnd()
		{
			return 0;
		}

		/// <summary>Keeps this behaviour (with the composite it belongs to) from running until a message comes or millis pass.</summary>
		public void block(long millis)
		{
			Behaviour root = this;
			while (root.parent != null)
				root = root.parent;
			root.blockedUntil = now() + millis;
		}
	}

	public abstract class SimpleBehaviour : Behaviour
	{
		public SimpleBehaviour()
		{
		}

		public SimpleBehaviour(Agent a) : base(a)
		{
		}
	}

	/// <summary>Calls onTick() every period ms, forever.</summary>
	public abstract class TickerBehaviour : SimpleBehaviour
	{
		private readonly long period;
		private long wakeup;

		/// <summary>
		/// A period of zero or less is accepted here, unlike JADE, which throws.
		/// </summary>
		public TickerBehaviour(Agent a, long period) : base(a)
		{
			this.period = period;
			wakeup = now() + period;
		}

		public override void action()
		{
			if (wakeup > now())
				block(wakeup - now());
			else
			{
				wakeup += period;
				onTick();
			}
		}

		public override bool done()
		{
			return false;
		}

		public abstract void onTick();
	}

	/// <summary>Calls onWake() once the timeout has passed; done then, unless onWake() called reset().</summary>
	public abstract class WakerBehaviour : SimpleBehaviour
	{
		private long wakeup;
		private bool woken;

		public WakerBehaviour(Agent a, long timeout) : base(a)
		{
			reset(timeout);
		}

		public override void action()
		{
			if (wakeup > now())
				block(wakeup - now());
			else
			{
				woken = true;
				onWake();
			}
		}

		public void reset(long timeout)
		{
			wakeup = now() + timeout;
			woken = false;
		}

		public override bool done()
		{
			return woken;
		}

		public abstract void onWake();
	}

	public abstract class OneShotBehaviour : SimpleBehaviour
	{
		public override bool done()
		{
			return true;
		}
	}

	/// <summary>Runs its children in turn.</summary>
	public class SequentialBehaviour : Behaviour
	{
		private readonly List<Behaviour> children = new List<Behaviour>();
		private int current;

		public void addSubBehaviour(Behaviour b)
		{
			b.parent = this;
			b.setAgent(myAgent);
			children.Add(b);
		}

		internal override void setAgent(Agent a)
		{
			base.setAgent(a);
			children.ForEach(c => c.setAgent(a));
		}

		public override void action()
		{
			Behaviour child = children[current];
			child.action();
			if (child.done())
			{
				child.onEnd();
				current++;
			}
		}

		public override bool done()
		{
			return current >= children.Count;
		}
	}

	/// <summary>Runs its current state; a done state's onEnd() value picks the next one.</summary>
	public class FSMBehaviour : Behaviour
	{
		private readonly Dictionary<string, Behaviour> states = new Dictionary<string, Behaviour>();
		private readonly HashSet<string> lastStates = new HashSet<string>();
		private readonly Dictionary<(string, int), string> transitions = new Dictionary<(string, int), string>();
		private readonly Dictionary<string, string> defaultTransitions = new Dictionary<string, string>();
		private string current;
		private bool finished;

		public void registerFirstState(Behaviour b, string name)
		{
			registerState(b, name);
			current = name;
		}

		public void registerState(Behaviour b, string name)
		{
			b.parent = this;
			b.setAgent(myAgent);
			states[name] = b;
		}

		public void registerLastState(Behaviour b, string name)
		{
			registerState(b, name);
			lastStates.Add(name);
		}

		public void registerTransition(string from, string to, int ev)
		{
			transitions[(from, ev)] = to;
		}

		public void registerDefaultTransition(string from, string to)
		{
			defaultTransitions[from] = to;
		}

		internal override void setAgent(Agent a)
		{
			base.setAgent(a);
			foreach (Behaviour s in states.Values)
				s.setAgent(a);
		}

		public override void action()
		{
			Behaviour state = states[current];
			state.action();
			if (!state.done())
				return;
			int ev = state.onEnd();
			if (lastStates.Contains(current))
				finished = true;
			else if (transitions.TryGetValue((current, ev), out string to))
				current = to;
			else
				current = defaultTransitions[current];
		}

		public override bool done()
		{
			return finished;
		}
	}
}
