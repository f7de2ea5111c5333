/*
 * Runs a one-shot seller that waits for a single message. If that message is a QUERY_IF carrying
 * an Owns predicate about a Cd, it answers the agent with local name BuyerAgent. setup registers
 * the SL codec and MusicShopOntology before adding SellerBehaviour, which reads both through
 * myAgent to label and fill the reply. The reply is CONFIRM when the queried Cd is named Epic and
 * REFUSE otherwise. Both carry the same Owns content, describing a priced Epic CD with one track.
 */
using System;

using jade.core;
using jade.content.lang;
using jade.content.onto;
using jade.lang.acl;
using jade.content;
using jade.util.leap;

namespace Music
{
    public class SellerAgent : jade.core.Agent
    {
        protected System.String agentName;

        protected jade.content.lang.Codec codec;

        protected jade.content.onto.Ontology ontology;
        public override void setup()
        {
            base.setup();
            this.agentName = "Seller";
            this.codec = new jade.content.lang.sl.SLCodec();
            this.ontology = Music.MusicShopOntology.getInstance();
            System.Console.WriteLine(this.agentName + ": Started...");



            this.getContentManager().registerLanguage(this.codec);
            this.getContentManager().registerOntology(this.ontology);
            System.Console.WriteLine(this.agentName + ": Ontology registered...");

            this.addBehaviour(new Music.SellerAgent.SellerBehaviour(this));
            // addBehaviour only schedules the behaviour, which starts after setup returns, so this
            // line prints before any message is awaited.
            System.Console.WriteLine(this.agentName + ": Behaviour ran...");
        }

        private class SellerBehaviour : jade.core.behaviours.SimpleBehaviour
        {
            private System.Boolean finished = false;

            public SellerBehaviour(jade.core.Agent agent) : base(agent)
            {
            }

            public override void action()
            {
                try
                {
                    System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Waiting for message...");
                    // Takes the first message from any sender; nothing filters it by performative
                    // or ontology before the checks below.
                    jade.lang.acl.ACLMessage msg = myAgent.blockingReceive();
                    System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Received " + msg.getContent());
                    if (msg.getPerformative() == jade.lang.acl.ACLMessage.QUERY_IF)
                    {
                        System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Message is of type QUERY_IF...");
                        // Decoding uses the language and ontology named on the incoming message,
                        // which must match the ones registered in setup.
                        jade.content.ContentElement ce = myAgent.getContentManager().extractContent(msg);
                        if (ce is Music.Owns)
                        {
                            System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Message contains predicate OWNS...");
                            Music.Owns owns = (Music.Owns)ce;
                            Music.Item item = owns.getItem();
                            if (item is Music.Cd)
                            {
                                System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Predicate contains item of type CD...");
                                Music.Cd cd = (Music.Cd)item;
                                jade.lang.acl.ACLMessage reply;
                                // A Cd named Epic yields CONFIRM and any other name yields REFUSE;
                                // the buyer's query names Epic, so it gets CONFIRM.
                                if (cd.getName() == "Epic")
                                {
                                    reply = new jade.lang.acl.ACLMessage(jade.lang.acl.ACLMessage.CONFIRM);
                                }
                                else
                                {
                                    reply = new jade.lang.acl.ACLMessage(jade.lang.acl.ACLMessage.REFUSE);
                                }
                                reply.setSender(myAgent.getAID());
                                reply.setLanguage(((SellerAgent)myAgent).codec.getName());
                                reply.setOntology(((SellerAgent)myAgent).ontology.getName());

                                // The reply content is built the same way for both performatives
                                // and does not echo the queried Cd.
                                Music.Track track = new Music.Track();
                                track.setAuthor("ACDC");
                                track.setName("Music");

                                jade.util.leap.List trackList = new jade.util.leap.ArrayList();
                                trackList.add(track);

                                Music.Cd newCd = new Music.Cd();
                                newCd.setName("Epic");
                                newCd.setTracks(trackList);
                                // A Java boxed float, matching Item's price field; the buyer
                                // prints it from the decoded reply.
                                java.lang.Float price = new java.lang.Float(10.00);
                                newCd.setPrice(price);

                                Music.Owns newOwns = new Music.Owns();
                                // Owner and receiver are fixed to the local name BuyerAgent rather
                                // than taken from the incoming message's sender, so the buyer must
                                // run under that name.
                                newOwns.setOwner(new jade.core.AID("BuyerAgent", false));
                                newOwns.setItem(newCd);
                                myAgent.getContentManager().fillContent(reply, newOwns);
                                reply.addReceiver(new jade.core.AID("BuyerAgent", false));
                                System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Reply built...");
                                System.Console.WriteLine(((SellerAgent)myAgent).agentName + ": Sending reply...");
                                myAgent.send(reply);
                            }
                        }

                    }
                    // Also reached when the message is not QUERY_IF, holds no Owns, or is not
                    // about a Cd; then no reply is sent and the buyer, blocked in blockingReceive,
                    // receives nothing.
                    this.finished = true;
                }
                catch (System.Exception e)
                {
                    // Setting finished on failure stops the behaviour from waiting for another
                    // message.
                    this.finished = true;
                    System.Console.WriteLine(e.StackTrace);
                }
            }

            public override bool done()
            {
                return this.finished;
            }
        }
    }
}
