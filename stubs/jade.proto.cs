// Stand-in for the JADE platform (jade.proto): the subscribe/notify protocol's two sides. Not JADE itself.
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace jade.proto
{
	/// <summary>
	/// Sends the subscriptions that prepareSubscriptions() gives, then hands each INFORM
	/// that answers one of them to handleInform(); never done.
	/// </summary>
	public class SubscriptionInitiator : SimpleBehaviour
	{
		private readonly ACLMessage subscription;
		private MessageTemplate informs;

		public SubscriptionInitiator(Agent a, ACLMessage msg) : base(a)
		{
			subscription = msg;
		}

		public virtual java.util.Vector prepareSubscriptions(ACLMessage subscription)
		{
			java.util.Vector all = new java.util.Vector();
			all.add(subscription);
			return all;
		}

		public virtual void handleInform(ACLMessage inform)
		{
		}

		/// <summary>
		/// Only INFORMs reach a handler here; JADE also routes AGREE, REFUSE, FAILURE and
		/// out-of-sequence replies to their own handlers.
		/// </summary>
		public override void action()
		{
			if (informs == null)
			{
				string conversation = "C" + GetHashCode() + "_" + java.lang.System.currentTimeMillis();
				for (java.util.Iterator it = prepareSubscriptions(subscription).iterator(); it.hasNext();)
				{
					ACLMessage msg = (ACLMessage)it.next();
					msg.conversationId = conversation;
					myAgent.send(msg);
				}
				informs = new MessageTemplate(m => m.getPerformative() == ACLMessage.INFORM && m.conversationId == conversation);
			}
			ACLMessage inform = myAgent.receive(informs);
			if (inform != null)
				handleInform(inform);
			else
				block(FOREVER);
		}

		public override bool done()
		{
			return false;
		}
	}

	/// <summary>
	/// Gives each SUBSCRIBE that matches its template, as a Subscription, to the manager's register(); never done.
	/// </summary>
	public class SubscriptionResponder : SimpleBehaviour
	{
		private readonly MessageTemplate template;
		private readonly SubscriptionManager manager;

		public SubscriptionResponder(Agent a, MessageTemplate mt, SubscriptionManager sm) : base(a)
		{
			template = mt;
			manager = sm;
		}

		public override void action()
		{
			ACLMessage msg = myAgent.receive(template);
			if (msg != null)
				manager.register(new Subscription(myAgent, msg));
			else
				block(FOREVER);
		}

		public override bool done()
		{
			return false;
		}

		public interface SubscriptionManager
		{
			bool register(Subscription s);

			bool deregister(Subscription s);
		}

		public class Subscription
		{
			private readonly Agent agent;
			private readonly ACLMessage message;

			internal Subscription(Agent agent, ACLMessage message)
			{
				this.agent = agent;
				this.message = message;
			}

			public ACLMessage getMessage()
			{
				return message;
			}

			/// <summary>Addresses msg to the subscriber, in the conversation of its subscription, and sends it (send copies it).</summary>
			public void notify(ACLMessage msg)
			{
				msg.receivers.Clear();
				msg.addReceiver(message.getSender());
				msg.conversationId = message.conversationId;
				agent.send(msg);
			}
		}
	}
}
