// Stand-in for the JADE platform (jade.core): agents, their names and the one platform of a process. Not JADE itself.
using System.Collections.Generic;
using System.Threading;
using jade.core.behaviours;
using jade.domain;
using jade.lang.acl;

namespace jade.core
{
	public class AID
	{
		private readonly string name;

		/// <summary>
		/// The isGUID flag is ignored and getName() returns the name as given, while JADE, for a
		/// local name, adds the platform's name to form the full one.
		/// </summary>
		public AID(string name, bool isGUID)
		{
			this.name = name;
		}

		public string getName()
		{
			return name;
		}

		/// <summary>The name: one platform has no other to tell apart from.</summary>
		public string getLocalName()
		{
			return name;
		}
	}

	/// <summary>
	/// An agent: its own thread runs its behaviours round-robin, one action() a step.
	/// </summary>
	public class Agent
	{
		private readonly object sync = new object();
		private readonly LinkedList<ACLMessage> queue = new LinkedList<ACLMessage>();
		private readonly List<Behaviour> behaviours = new List<Behaviour>();
		private readonly jade.content.ContentManager contentManager = new jade.content.ContentManager();
		private AID aid;
		private object[] arguments;
		private long arrivals;
		private volatile bool ending;

		internal void init(string name, object[] args)
		{
			aid = new AID(name, false);
			arguments = args;
		}

		public virtual void setup()
		{
		}

		/// <summary>Ends the agent after its current step.</summary>
		public virtual void takeDown()
		{
			// Here takeDown() itself ends the agent. In JADE it is only a hook, empty by default,
			// that runs as the agent dies, and doDelete() is what ends it.
			ending = true;
			lock (sync)
				Monitor.PulseAll(sync);
		}

		public object[] getArguments()
		{
			return arguments;
		}

		public AID getAID()
		{
			return aid;
		}

		public string getLocalName()
		{
			return aid.getLocalName();
		}

		public jade.content.ContentManager getContentManager()
		{
			return contentManager;
		}

		public void addBehaviour(Behaviour b)
		{
			b.setAgent(this);
			lock (sync)
			{
				behaviours.Add(b);
				Monitor.PulseAll(sync);
			}
		}

		public void send(ACLMessage msg)
		{
			msg.setSender(aid);
			// A receiver with no agent of that name is skipped with no word back, whereas JADE
			// returns a FAILURE message to the sender.
			foreach (AID receiver in msg.receivers)
				Runtime.instance().find(receiver.getLocalName())?.post(msg.clone());
		}

		internal void post(ACLMessage msg)
		{
			lock (sync)
			{
				queue.AddLast(msg);
				arrivals++;
				foreach (Behaviour b in behaviours)
					b.blockedUntil = 0;
				Monitor.PulseAll(sync);
			}
		}

		public ACLMessage receive()
		{
			return receive(null);
		}

		public ACLMessage receive(MessageTemplate template)
		{
			lock (sync)
			{
				for (LinkedListNode<ACLMessage> n = queue.First; n != null; n = n.Next)
				{
					if (template == null || template.match(n.Value))
					{
						queue.Remove(n);
						return n.Value;
					}
				}
				return null;
			}
		}

		public ACLMessage blockingReceive()
		{
			return blockingReceive(Timeout.Infinite);
		}

		/// <summary>Waits up to millis ms for a message; null when none came.</summary>
		public ACLMessage blockingReceive(long millis)
		{
			long deadline = Behaviour.now() + millis;
			lock (sync)
			{
				while (queue.Count == 0)
				{
					long left = millis < 0 ? Timeout.Infinite : deadline - Behaviour.now();
					if (millis >= 0 && left <= 0)
						return null;
					Monitor.Wait(sync, (int)System.Math.Min(left, int.MaxValue));
				}
				ACLMessage first = queue.First.Value;
				queue.RemoveFirst();
				return first;
			}
		}

		public void putBack(ACLMessage msg)
		{
			lock (sync)
				queue.AddFirst(msg);
		}

		internal void start()
		{
			setup();
			new Thread(run) { Name = getLocalName() }.Start();
		}

		private void run()
		{
			int next = 0;
			while (true)
			{
				Behaviour b = null;
				long seen;
				lock (sync)
				{
					while (b == null && !ending && behaviours.Count > 0)
					{
						long now = Behaviour.now(), wake = long.MaxValue;
						for (int i = 0; i < behaviours.Count && b == null; i++)
						{
							next %= behaviours.Count;
							if (behaviours[next].blockedUntil <= now)
								b = behaviours[next];
							else
								wake = System.Math.Min(wake, behaviours[next++].blockedUntil);
						}
						if (b == null)
							Monitor.Wait(sync, (int)System.Math.Min(wake - now, int.MaxValue));
					}
					seen = arrivals;
				}
				if (b == null)
					break;
				b.action();
				bool finished;
				lock (sync)
				{
					if (arrivals != seen)
						b.blockedUntil = 0;
					finished = b.done();
					if (finished)
						behaviours.Remove(b);
					else
						next++;
				}
				if (finished)
					b.onEnd();
			}
			Runtime.instance().leave(this);
			DFService.leave(this);
		}
	}

	public abstract class Profile
	{
	}

	public class ProfileImpl : Profile
	{
	}

	/// <summary>
	/// The one platform of this process: the agents that can be reached by name.
	/// </summary>
	public class Runtime
	{
		private static readonly Runtime theInstance = new Runtime();
		private readonly Dictionary<string, Agent> agents = new Dictionary<string, Agent>();

		public static Runtime instance()
		{
			return theInstance;
		}

		public jade.wrapper.AgentContainer createMainContainer(Profile p)
		{
			return new jade.wrapper.AgentContainer();
		}

		/// <summary>Ends every agent of the platform, each after its current step.</summary>
		public void shutDown()
		{
			lock (agents)
				foreach (Agent a in agents.Values)
					a.takeDown();
		}

		internal void join(string name, Agent a)
		{
			lock (agents)
				agents.Add(name, a);
		}

		internal Agent find(string name)
		{
			lock (agents)
				return agents.TryGetValue(name, out Agent a) ? a : null;
		}

		internal void leave(Agent a)
		{
			lock (agents)
				agents.Remove(a.getLocalName());
		}
	}
}
