// Stand-in for the JADE platform (jade.lang.acl): agent messages. Not JADE itself.
using System;
using System.Collections.Generic;
using jade.core;

namespace jade.lang.acl
{
	public class ACLMessage
	{
		public const int ACCEPT_PROPOSAL = 0;
		public const int CONFIRM = 4;
		public const int INFORM = 7;
		public const int NOT_UNDERSTOOD = 10;
		public const int QUERY_IF = 12;
		public const int REFUSE = 14;
		public const int SUBSCRIBE = 19;

		private int performative;
		private AID sender;
		internal List<AID> receivers = new List<AID>();
		internal string conversationId;
		private string content;
		private string language;
		private string ontology;
		private string protocol;

		public ACLMessage() : this(NOT_UNDERSTOOD)
		{
		}

		public ACLMessage(int performative)
		{
			this.performative = performative;
		}

		public int getPerformative()
		{
			return performative;
		}

		public void setPerformative(int performative)
		{
			this.performative = performative;
		}

		public AID getSender()
		{
			return sender;
		}

		public void setSender(AID sender)
		{
			this.sender = sender;
		}

		public void addReceiver(AID receiver)
		{
			receivers.Add(receiver);
		}

		public string getContent()
		{
			return content;
		}

		public void setContent(string content)
		{
			this.content = content;
		}

		/// <summary>
		/// This is internal here, while JADE's getLanguage() is public.
		/// </summary>
		internal string getLanguage()
		{
			return language;
		}

		public void setLanguage(string language)
		{
			this.language = language;
		}

		public string getOntology()
		{
			return ontology;
		}

		public void setOntology(string ontology)
		{
			this.ontology = ontology;
		}

		public string getProtocol()
		{
			return protocol;
		}

		public void setProtocol(string protocol)
		{
			this.protocol = protocol;
		}

		/// <summary>A message to the sender, in the same conversation, protocol, ontology and language.</summary>
		public ACLMessage createReply()
		{
			// JADE's createReply() also copies reply-with into in-reply-to and addresses any
			// reply-to. This stub has neither field, so a reply carries only what is copied here.
			ACLMessage reply = new ACLMessage(performative);
			reply.addReceiver(sender);
			reply.protocol = protocol;
			reply.ontology = ontology;
			reply.language = language;
			reply.conversationId = conversationId;
			return reply;
		}

		internal ACLMessage clone()
		{
			ACLMessage copy = (ACLMessage)MemberwiseClone();
			copy.receivers = new List<AID>(receivers);
			return copy;
		}
	}

	public class MessageTemplate
	{
		private readonly Func<ACLMessage, bool> test;

		internal MessageTemplate(Func<ACLMessage, bool> test)
		{
			this.test = test;
		}

		public static MessageTemplate MatchPerformative(int performative)
		{
			return new MessageTemplate(m => m.getPerformative() == performative);
		}

		public bool match(ACLMessage msg)
		{
			return test(msg);
		}
	}
}
