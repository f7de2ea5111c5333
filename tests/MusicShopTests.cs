/*
 * Checks the music shop in three ways. Its program, run as a process, must print the seller
 * receiving the query, its reply and the CD's price, in order. An Owns of a Cd written into a
 * message in SL with the shop ontology must read back equal. A seller started here must REFUSE a
 * CD it lacks. Query() builds the QUERY_IF to SellerAgent, and Speaking() returns a fresh content
 * manager holding the codec and ontology on every call.
 */
using System.Linq;
using jade.content;
using jade.content.lang.sl;
using jade.core;
using jade.lang.acl;
using Music;
using Xunit;

namespace Tests
{
	public class MusicShopTests
	{
		private static ACLMessage Query()
		{
			ACLMessage msg = new ACLMessage(ACLMessage.QUERY_IF);
			msg.addReceiver(new AID("SellerAgent", false));
			msg.setLanguage(new SLCodec().getName());
			msg.setOntology(MusicShopOntology.getInstance().getName());
			return msg;
		}

		private static ACLMessage Query(string cdName)
		{
			ACLMessage msg = Query();
			Cd cd = new Cd();
			cd.setName(cdName);
			Owns owns = new Owns();
			owns.setOwner(new AID("SellerAgent", false));
			owns.setItem(cd);
			Speaking().fillContent(msg, owns);
			return msg;
		}

		private static ContentManager Speaking()
		{
			ContentManager manager = new ContentManager();
			manager.registerLanguage(new SLCodec());
			manager.registerOntology(MusicShopOntology.getInstance());
			return manager;
		}

		[Fact]
		public void TheBuyerLearnsThatTheSellerOwnsTheCdAndItsPrice()
		{
			// TrimEnd is used rather than Trim because two of the expected lines start with a
			// space.
			string[] lines = Program.Run("002_csharp").Split('\n').Select(l => l.TrimEnd()).ToArray();

			string[] exchange = { "Seller: Received (Owns :owner (agent-identifier :name SellerAgent) :item (Cd :name \"Epic\"))",
				"Seller: Sending reply...", "[BuyerAgent]:  Received CONFIRM", "Have CD", " contains item CD", " price - 10.0$" };
			// Only lines equal to one of the six are kept, so the check requires each of them once
			// and in this order and ignores all other lines.
			Assert.Equal(exchange, lines.Where(exchange.Contains));
		}

		[Fact]
		public void ContentWrittenByOneAgentReadsBackAsTheSameOwnsCdAndOwner()
		{
			Track track = new Track();
			track.setName("Music");
			track.setAuthor("ACDC");
			jade.util.leap.List tracks = new jade.util.leap.ArrayList();
			tracks.add(track);
			Cd cd = new Cd();
			// The quotes inside the name must survive being written into the content and read back
			// out.
			cd.setName("Say \"Epic\"");
			cd.setTracks(tracks);
			cd.setPrice(new java.lang.Float(10.5));
			Owns owns = new Owns();
			owns.setOwner(new AID("BuyerAgent", false));
			owns.setItem(cd);
			ACLMessage msg = Query();
			Speaking().fillContent(msg, owns);

			Owns read = (Owns)Speaking().extractContent(msg);
			Assert.Equal("BuyerAgent", read.getOwner().getName());
			Cd readCd = Assert.IsType<Cd>(read.getItem());
			Assert.Equal("Say \"Epic\"", readCd.getName());
			// The price must come back as a Float that prints 10.5.
			Assert.Equal("10.5", readCd.getPrice().ToString());
			java.util.Iterator it = readCd.getTracks().iterator();
			Track readTrack = (Track)it.next();
			Assert.False(it.hasNext());
			Assert.Equal(("Music", "ACDC"), (readTrack.getName(), readTrack.getAuthor()));
		}

		[Collection("agents in this process")]
		public class WithTheSeller
		{
			[Fact]
			public void TheSellerRefusesACdItDoesNotHave()
			{
				using Printed printed = new Printed();
				ACLMessage query = Query("Unknown");
				Runtime.instance().createMainContainer(new ProfileImpl()).createNewAgent("SellerAgent", "Music.SellerAgent", new object[0]).start();
				Probe buyer = Probe.Start("BuyerAgent");

				buyer.send(query);
				// A timeout gives null, and the assert below then fails with an exception.
				ACLMessage reply = buyer.blockingReceive(5000);
				buyer.takeDown();
				Assert.Equal(ACLMessage.REFUSE, reply.getPerformative());
			}
		}
	}
}
