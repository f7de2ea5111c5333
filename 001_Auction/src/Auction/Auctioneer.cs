/*
 * Runs the auction on the host side as a JADE state machine. It first sends the opening price to
 * every participant found in the directory, then repeatedly waits for bids. A bid is accepted only
 * if its performative equals the current round and its price is above `Price`. Each accepted bid
 * goes out to all participants via `newPrice`, and the bidder is recorded as the winner. After a
 * five-second silence, the host announces the winner, or closes the auction if nobody ever bid.
 * `WaitForProposal` reads and updates the shared `round`, `Price` and `winner`.
 */
using jade.core;
using jade.core.behaviours;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;

namespace Auction
{
	/// <summary>
	/// Host's protocol. When new agent's connected, send invitation to it, wait its new price,
	/// analyze, if this price is greater than the current one, write actual prices to everybody,
	/// repeat while any price is changing. 
	/// </summary>
	class AuctioneerProtocol : FSMBehaviour
	{
		/// <summary>
		/// Participants returned by the directory search; every broadcast is addressed to all of
		/// them.
		/// </summary>
		public DFAgentDescription[] parts;
		/// <summary>
		/// Round counter, sent as the message performative; a bid is valid only when it echoes this
		/// value back.
		/// </summary>
		public int round = 0;
		public AID winner;
		public int Price = 500;

		public AuctioneerProtocol (DFAgentDescription[] partsT, int startPrice)
		{
			parts = partsT;
			Price = startPrice;
			ACLMessage invitation = new ACLMessage (ACLMessage.ACCEPT_PROPOSAL);

			for (int i = 0; i < parts.Length; i++) 
				invitation.addReceiver (parts [i].getName ()); 

			invitation.setContent (Price.ToString ());
			invitation.setOntology ("none");
			invitation.setProtocol ("PRICE");

			registerFirstState (new SendCFP (invitation), "INVITATION");
			registerState (new WaitForProposal (this), "WAITING_FOR_PROPOSAL");
			registerLastState (new TerminalBehaviour (), "TERMINAL");
			//===================================================================
			registerDefaultTransition ("INVITATION", "WAITING_FOR_PROPOSAL");
			// `onEnd` returning 0 keeps the machine in the waiting state, and 1 moves it to the
			// terminal state.
			registerTransition ("WAITING_FOR_PROPOSAL", "WAITING_FOR_PROPOSAL", 0);
			registerTransition ("WAITING_FOR_PROPOSAL", "TERMINAL", 1);

			say ("initial price is " + Price);
		}

		public void newPrice(ACLMessage message, int price)
		{
			Price = price;
			round++;
			// The round number is used as the performative, so after the first accepted bid,
			// participants must reply with performative 1.
			ACLMessage cfp = new ACLMessage (round);
			cfp.setProtocol ("PRICE");
			for (int i = 0; i < parts.Length; i++) 
				cfp.addReceiver (parts [i].getName ());

			cfp.setContent (price.ToString ());
			// Puts the bidder's name in the ontology so that the bidder skips this broadcast of
			// its own price.
			cfp.setOntology (message.getSender ().getLocalName ());
			myAgent.send (cfp);

			// The latest accepted bidder is the provisional winner.
			winner = message.getSender ();
		}

		public void tradeOver(AID winner, int price)
		{
			ACLMessage msg = new ACLMessage ();
			for (int i = 0; i < parts.Length; i++) 
				msg.addReceiver (parts [i].getName ());

			// The `END` protocol with the winner's local name as content lets each participant
			// compare that name with its own.
			msg.setProtocol ("END");
			msg.setContent (winner.getLocalName());
			myAgent.send (msg);
		}

		public void timeOut()
		{
			say ("Time is out. Auction's closing.");
			myAgent.takeDown ();
		}

		public void say(string msg)
		{
			System.Console.WriteLine ("[Host]: " + msg);
		}
	}

	class SendCFP : OneShotBehaviour
	{
		private ACLMessage cfp;
		public SendCFP(ACLMessage cfpT)
		{
			cfp = cfpT;
		}

		public override void action()
		{
			myAgent.send (cfp);
		}
	}

	/// <summary>
	/// A behaviour, waiting agents' addressing.
	/// </summary>
	class WaitForProposal : Behaviour
	{
		private AuctioneerProtocol host;
		private bool finished = false;
		private int result = 0;

		public WaitForProposal(AuctioneerProtocol host)
		{
			this.host = host;
		}

		public override void action()
		{
			// Waits at most 5000 ms; `null` means no message arrived in that time.
			ACLMessage m = myAgent.blockingReceive (5000);

			if (m != null) 
			{
				// Drops bids from other rounds; for example, with `round` at 2, a reply carrying
				// performative 1 is ignored.
				if (m.getPerformative() != host.round)
					return;
				
				int newPrice = int.Parse (m.getContent ());
				// Only strictly higher bids count; with `Price` at 600, a bid of 600 is dropped
				// and 650 is accepted.
				if (newPrice <= host.Price)
					return;

				host.newPrice (m, newPrice);
			} 
			else 
			{
				result = 1;
				if (host.winner == null) 
				{
					host.timeOut ();
				} 
				else 
				{
					// A winner exists, so the behaviour finishes and `onEnd` reports 1 for the
					// terminal transition.
					finished = true;
					host.tradeOver (host.winner, host.Price);
				}
			}
		}

		public override bool done()
		{
			return finished;
		}
		public override int onEnd()
		{
			return result;
		}
	}
}
