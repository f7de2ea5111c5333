// Stand-in for the JADE platform (jade.domain): the directory (DF) of the agents' services. Not JADE itself.
using System;
using System.Collections.Generic;
using System.Linq;
using jade.core;
using jade.domain.FIPAAgentManagement;

namespace jade.domain
{
	public class FIPAException : Exception
	{
		public void printStackTrace()
		{
			Console.WriteLine(this);
		}
	}

	public static class DFService
	{
		private static readonly Dictionary<string, DFAgentDescription> entries = new Dictionary<string, DFAgentDescription>();

		public static void register(Agent a, DFAgentDescription dfd)
		{
			lock (entries)
				entries[a.getLocalName()] = dfd;
		}

		/// <summary>The descriptions whose services match all of the template's; a negative max gives all.</summary>
		public static DFAgentDescription[] search(Agent a, DFAgentDescription template, SearchConstraints constraints)
		{
			lock (entries)
			{
				IEnumerable<DFAgentDescription> found = entries.Values.Where(d => template.services.All(t => d.services.Any(s => s.matches(t))));
				long max = constraints.maxResults?.value ?? -1;
				return (max < 0 ? found : found.Take((int)max)).ToArray();
			}
		}

		internal static void leave(Agent a)
		{
			lock (entries)
				entries.Remove(a.getLocalName());
		}
	}
}

namespace jade.domain.FIPAAgentManagement
{
	public class DFAgentDescription
	{
		private AID name;
		internal readonly List<ServiceDescription> services = new List<ServiceDescription>();

		public void setName(AID name)
		{
			this.name = name;
		}

		public AID getName()
		{
			return name;
		}

		public void addServices(ServiceDescription sd)
		{
			services.Add(sd);
		}
	}

	public class ServiceDescription
	{
		private string type;
		private string name;

		public void setType(string type)
		{
			this.type = type;
		}

		public void setName(string name)
		{
			this.name = name;
		}

		/// <summary>True when the type and name that the template sets are this service's.</summary>
		internal bool matches(ServiceDescription template)
		{
			return (template.type == null || template.type == type) && (template.name == null || template.name == name);
		}
	}

	public class SearchConstraints
	{
		internal java.lang.Long maxResults;

		public void setMaxResults(java.lang.Long maxResults)
		{
			this.maxResults = maxResults;
		}
	}
}
