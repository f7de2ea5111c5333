/*
 * Runs the participant side of the auction as a one-state loop. Each step waits up to ten seconds
 * for a host message. A `PRICE` message that does not name this agent is answered with a higher
 * bid through `newPrice`, unless the price exceeds the agent's limit. An `END` message reports a
 * win or a loss, and silence ends with a timeout. `onEnd` returns 0 to repeat the step and 1 to
 * stop. Round and bid state are kept on the `Participant` agent.
 */
using jade.core.behaviours;
using jade.lang.acl;

namespace Auction
{
	/// <summary>
	/// Participant's protocol. Waits for a new price, answers with a higher one
	/// while the price stays within the participant's limit.
	/// </summary>
	class PartProtocol : FSMBehaviour
	{
		public int round = 0;
		public int currentPrice = 0;
		public int maxPrice = 10000;

		public PartProtocol (int maxPrice)
		{
			this.maxPrice = maxPrice;

			registerFirstState (new NewPriceHandler (this), "START_PRICE");
			registerLastState (new TerminalBehaviour (), "TERMINAL");
			registerTransition ("START_PRICE", "START_PRICE", 0);
			registerTransition ("START_PRICE", "TERMINAL", 1);
		}

		public int initialPrice(ACLMessage proposal, int price)
		{
			return newPrice (proposal, price);
		}

		public int newPrice(ACLMessage proposal, int price)
		{
			say ("current price is " + price);
			Participant participant = (Participant)myAgent;
			// The limit is read from the agent; above it, the participant leaves and returns 1 to
			// end the state machine.
			if (price > participant.maxPrice)
			{
				say ("too much. I'm leaving.");
				myAgent.takeDown ();
				return 1;
			}

			// Copies the message's round so that the reply's performative matches what the host
			// expects.
			participant.round = proposal.getPerformative ();
			System.Random rnd = new System.Random ();
			ACLMessage reply = proposal.createReply ();
			reply.setPerformative (participant.round);
			// Adds a raise of 0 to 199; at price 500, the bid falls between 500 and 699, and a
			// raise of 0 is ignored by the host because it is not higher.
			participant.currentPrice = price + rnd.Next () % 200;
			reply.setContent (participant.currentPrice.ToString ());
			block (1000);
			myAgent.send (reply);
			participant.round++;
			return 0;
		}

		public void say(string msg)
		{
			System.Console.WriteLine ("[" + myAgent.getLocalName () + "]: " + msg);
		}

		public void tradeOver(bool isWinner)
		{
			if (isWinner)
				say ("I won at price " + ((Participant)myAgent).currentPrice);
			else
				say ("I lost.");
		}

		public void timeOut()
		{
			say ("it's timeout");
			myAgent.takeDown ();
		}
	}

	/// <summary>
	/// Waits for the host's messages and answers new prices.
	/// </summary>
	class NewPriceHandler : OneShotBehaviour
	{
		private PartProtocol host;
		private int result = 0;
		private bool first = true;

		public NewPriceHandler(PartProtocol hostT)
		{
			host = hostT;
		}

		public override void action()
		{
			ACLMessage m = myAgent.blockingReceive (10000);

			if (m != null)
			{
				if (m.getProtocol ().Equals ("PRICE"))
				{
					// The named agent already holds the current highest price, so it does not bid
					// against itself.
					if (m.getOntology ().Equals (myAgent.getLocalName ()))
						return;

					int price = int.Parse (m.getContent ());
					if (first)
					{
						result = host.initialPrice (m, price);
					}
					else
					{
						result = host.newPrice (m, price);
						first = false;
					}
				}
				else if (m.getProtocol ().Equals ("END"))
				{
					result = 1;
					// The participant has won if the announced name equals its own.
					host.tradeOver (m.getContent ().Equals (myAgent.getLocalName ()));
				}
			}
			else
			{
				result = 1;
				host.timeOut ();
			}
		}

		/// <summary>
		/// The result picks the transition: 0 repeats `START_PRICE`, and 1 goes to `TERMINAL`.
		/// </summary>
		public override int onEnd()
		{
			return result;
		}
	}

	class TerminalBehaviour : OneShotBehaviour
	{
		public override void action()
		{
		}
	}
}
