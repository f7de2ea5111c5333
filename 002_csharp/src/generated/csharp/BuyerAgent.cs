/*
 * Runs a one-shot buyer that asks the agent with local name SellerAgent whether it owns the CD
 * named Epic, then prints the answer. setup registers the SL codec and the shared
 * MusicShopOntology with the content manager before adding BuyerBehaviour, which reads both back
 * through myAgent. The behaviour sends an Owns predicate as QUERY_IF and blocks for the next
 * message. On CONFIRM it decodes the Owns content to print the price. It marks itself finished
 * after one action, whatever the outcome.
 */
using System;

using jade.core;
using jade.core.behaviours;
using jade.content.lang;
using jade.content.onto;
using jade.lang.acl;
using jade.content;

namespace Music
{
    public class BuyerAgent : jade.core.Agent
    {
        protected System.String agentName;

        private jade.content.lang.Codec codec;

        private jade.content.onto.Ontology ontology;
        /// <summary>
        /// The codec and ontology must be set before they are registered, because fillContent and
        /// extractContent look them up by the names written on each message.
        /// </summary>
        public override void setup()
        {
            base.setup();
            this.agentName = "Buyer";
            this.codec = new jade.content.lang.sl.SLCodec();
            this.ontology = Music.MusicShopOntology.getInstance();
            System.Console.WriteLine(this.agentName + ": Started...");
            this.say("(swap) started...");

            this.getContentManager().registerLanguage(this.codec);
            this.getContentManager().registerOntology(this.ontology);
            this.say("(swap) ontology registered");
            this.addBehaviour(new Music.BuyerAgent.BuyerBehaviour(this));


        }

        private void say(System.String message)
        {
            System.Console.WriteLine("[" + base.getLocalName() + "]: " + message);
        }

        /// <summary>
        /// A SimpleBehaviour runs action repeatedly until done returns true, so the finished flag
        /// makes this behaviour run exactly once.
        /// </summary>
        private class BuyerBehaviour : jade.core.behaviours.SimpleBehaviour
        {
            private System.Boolean finished = false;

            public BuyerBehaviour(jade.core.Agent agent) : base(agent)
            {
            }

            public override void action()
            {
                try
                {
                    // The false argument marks the name as local, so the platform name is
                    // appended; the seller must be deployed under exactly this local name.
                    jade.core.AID receiver = new jade.core.AID("SellerAgent", false);

                    jade.lang.acl.ACLMessage msg = new jade.lang.acl.ACLMessage(jade.lang.acl.ACLMessage.QUERY_IF);
                    msg.setSender(myAgent.getAID());
                    msg.addReceiver(receiver);
                    // Language and ontology names must be on the message before fillContent, which
                    // selects the codec and ontology from them.
                    msg.setLanguage(((BuyerAgent)myAgent).codec.getName());
                    msg.setOntology(((BuyerAgent)myAgent).ontology.getName());
                    System.Console.WriteLine(myAgent.getLocalName() + ": Message initialized...");
                    
                    Music.Cd cd = new Music.Cd();
                    // Only the name is set and the price stays unset; the seller decides its
                    // answer by this name.
                    cd.setName("Epic");

                    Music.Owns predicate = new Music.Owns();
                    predicate.setOwner(receiver);
                    predicate.setItem(cd);

                    myAgent.getContentManager().fillContent(msg, predicate);
                    System.Console.WriteLine(myAgent.getLocalName() + ": Predicate built...");
                    System.Console.WriteLine(myAgent.getLocalName() + ": Sending request...");
                    myAgent.send(msg);
                    System.Console.WriteLine(((BuyerAgent)myAgent).agentName + ": Waiting for reply...");
                    // Takes whatever message arrives next, from any sender, so the performative is
                    // checked below rather than assumed.
                    jade.lang.acl.ACLMessage reply = myAgent.blockingReceive();
                    if (reply.getPerformative() == jade.lang.acl.ACLMessage.CONFIRM)
                    {
                        this.say(" Received CONFIRM");
                        // The seller's reply carries an Owns whose Cd has price 10.0, so this path
                        // prints that price.
                        jade.content.ContentElement ce = myAgent.getContentManager().extractContent(reply);
                        if (ce is Music.Owns)
                        {
                            System.Console.WriteLine("Have CD");
                            Music.Owns owns = (Music.Owns)ce;
                            Music.Item item = owns.getItem();
                            if (item is Music.Cd)
                            {
                                System.Console.WriteLine(" contains item CD");
                                Music.Cd ownedCd = (Music.Cd)item;
                                java.lang.Float price = ownedCd.getPrice();
                                System.Console.WriteLine(" price - " + price + "$");
                            }

                        }
                    }
                    else if (reply.getPerformative() == jade.lang.acl.ACLMessage.REFUSE)
                    {
                        this.say(" Received REFUSE");
                    }
                    else
                    {
                        this.say(" Received <unknown>");
                    }
                    // Set on every normal path, so done ends the behaviour after a single round
                    // trip.
                    this.finished = true;
                }
                catch (System.Exception e)
                {
                    // Also set on failure; without it, action would run again and resend the
                    // query.
                    this.finished = true;
                    System.Console.WriteLine(e.StackTrace);
                }
            }

            private void say(System.String message)
            {
                System.Console.WriteLine("[" + myAgent.getLocalName() + "]: " + message);
            }

            public override bool done()
            {
                return this.finished;
            }
        }
    }
}
