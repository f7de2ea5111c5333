/*
 * Defines the host agent, which runs two steps in order. It first counts the expected
 * participants, one per scheduling step. It then searches the directory for agents offering the
 * "parts" service. If any are found, it starts `AuctioneerProtocol` with those agents, using
 * `currentPrice` as the opening price.
 */
using jade.core;
using jade.core.behaviours;
using jade.domain;
using jade.domain.FIPAAgentManagement;

namespace Auction
{
	/// <summary>
	/// An auction creator.
	/// </summary>
	class Host : Agent
	{
		public int currentPrice = 100;
		public override void setup()
		{			
			SequentialBehaviour sb = new SequentialBehaviour();
			sb.addSubBehaviour (new WaitForPartsBehaviour ());
			sb.addSubBehaviour (new SearchBiddersBehaviour ());
			addBehaviour (sb);
		}
	}

	/// <summary>
	/// Counts the participants, one per step, before the bidders are searched.
	/// </summary>
	class WaitForPartsBehaviour : Behaviour		
	{
		bool finished = false;
		/// <summary>
		/// Starts at the participant count; with 4, the first four steps log 1 to 4, and the fifth
		/// step finishes.
		/// </summary>
		int counter = BootStrap.participantsCount;

		public override void action()
		{
			if (counter > 0) 
			{
				counter--; 
				say ("waiting for participants..." + (BootStrap.participantsCount-counter) + " are here");
			} 
			else 
				finished = true;
		}

		public void say(string message)
		{
			System.Console.WriteLine ("[Host]: " + message);
		}

		public override bool done ()
		{
			return finished;
		}
	}

	class SearchBiddersBehaviour : OneShotBehaviour
	{
		public override void action()
		{
			DFAgentDescription template = new DFAgentDescription ();
			ServiceDescription sd = new ServiceDescription ();
			sd.setType ("parts");
			template.addServices (sd);
			SearchConstraints ctn = new SearchConstraints ();
			// A limit of -1 asks the directory for all matching entries.
			ctn.setMaxResults (new java.lang.Long(-1L));
			try
			{
				DFAgentDescription[] results = DFService.search (myAgent, template, ctn);
				// With no registered participants, no auction behaviour is added.
				if (results.Length > 0) 
				{
					myAgent.addBehaviour (new AuctioneerProtocol (results, ((Host)myAgent).currentPrice));
				}
			}
			catch (FIPAException fe) { fe.printStackTrace (); }
		}
	}
}
