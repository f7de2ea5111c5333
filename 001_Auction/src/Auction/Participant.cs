/*
 * Sets up a bidding agent. It takes its price limit from the third startup argument and registers
 * a "parts" service under its own name so that the host's search can find it. It then runs
 * `PartProtocol` with that limit.
 */
using jade.core;
using jade.lang.acl;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.core.behaviours;

namespace Auction
{
	/// <summary>
	/// A participant of auction.
	/// </summary>
	class Participant : Agent
	{
		public int round = 0;
		public int currentPrice = 0;
		public int maxPrice = 10000;
		public override void setup()
		{
			// Argument index 2 is the limit that `BootStrap` passes.
			maxPrice = (int)getArguments () [2];

			DFAgentDescription dfd = new DFAgentDescription();
			dfd.setName (getAID ());
			ServiceDescription sd = new ServiceDescription ();
			sd.setType ("parts");
			sd.setName (getLocalName());
			dfd.addServices (sd);
			try
			{
				DFService.register (this, dfd);
			}
			catch (FIPAException fe) {}

			addBehaviour (new PartProtocol (maxPrice));
		}
	}
}
