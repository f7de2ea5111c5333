// Stand-in for the JADE platform (jade.wrapper): starting agents from a program. Not JADE itself.
using System;
using System.Linq;
using jade.core;

namespace jade.wrapper
{
	public class AgentContainer
	{
		/// <summary>Makes an agent of the named class (from the loaded assemblies), reachable by its name.</summary>
		public AgentController createNewAgent(string nickname, string className, object[] args)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
			Agent agent = (Agent)Activator.CreateInstance(type);
			agent.init(nickname, args);
			Runtime.instance().join(nickname, agent);
			return new AgentController(agent);
		}
	}

	public class AgentController
	{
		private readonly Agent agent;

		internal AgentController(Agent agent)
		{
			this.agent = agent;
		}

		/// <summary>Runs the agent's setup(), then its behaviours on its own thread.</summary>
		public void start()
		{
			agent.start();
		}
	}
}
