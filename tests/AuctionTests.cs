/*
 * Checks the auction program two ways: as its own process, whose lines must show the host
 * gathering four participants, exactly one winner, and each participant's prices rising from 100
 * within a bound; and with agents started in this process, whose output or whose messages to a
 * probe bidder must keep the bidding rules. The in-process tests first wait until the shared
 * directory holds no bidder.
 */
using System.Linq;
using System.Text.RegularExpressions;
using jade.core;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;
using jade.wrapper;
using Xunit;

namespace Tests
{
	public class AuctionTests
	{
		[Fact]
		public void TheHostAuctionsAmongTheFourParticipantsUntilOneIsLeft()
		{
			string[] lines = Program.Run("001_Auction").Split('\n').Select(l => l.Trim()).ToArray();

			Assert.Equal(new[] { "[Host]: waiting for participants...1 are here", "[Host]: waiting for participants...2 are here",
				"[Host]: waiting for participants...3 are here", "[Host]: waiting for participants...4 are here",
				"[Host]: initial price is 100" }, lines.Take(5));
			string[] winners = lines.Where(l => l.Contains("I won at price")).ToArray();
			Assert.Single(winners);
			for (int i = 1; i <= 4; i++)
			{
				string part = "[Part" + i + "]: ";
				// "current price is " is 17 characters: for "[Part2]: current price is 250" the
				// prefix is 9 long, so Substring(26) gives 250.
				int[] prices = lines.Where(l => l.StartsWith(part + "current price is ")).Select(l => int.Parse(l.Substring(part.Length + 17))).ToArray();
				Assert.Equal(100, prices[0]);
				// The list equals its own sorted, deduplicated form only when it strictly rises,
				// so 100, 150, 150 fails.
				Assert.Equal(prices.OrderBy(p => p).Distinct(), prices);
				// The last price is left out because a participant that leaves must have seen one
				// above 600 + 100·i (800 for Part2).
				Assert.All(prices.SkipLast(1), p => Assert.True(p <= 600 + 100 * i));
				string last = lines.Last(l => l.StartsWith(part));
				// The winner's last line must end in a number no lower than the last price it was
				// shown.
				if (winners[0].StartsWith(part))
					Assert.True(int.Parse(Regex.Match(last, @"\d+$").Value) >= prices.Last());
				else if (last != part + "I lost.")
				{
					Assert.Equal(part + "too much. I'm leaving.", last);
					Assert.True(prices.Last() > 600 + 100 * i);
				}
			}
		}
	}

	/// <summary>Auctions among agents started here with other limits than BootStrap's.</summary>
	[Collection("agents in this process")]
	public class AuctionRulesTests
	{
		/// <summary>
		/// Loading the assembly lets createNewAgent find the Auction classes among the loaded ones.
		/// The participants start before the host, and each gets its limit as the third argument.
		/// </summary>
		private static void Start(string host, params (string name, int limit)[] participants)
		{
			System.Reflection.Assembly.Load("001_Auction");
			AgentContainer c = Runtime.instance().createMainContainer(new ProfileImpl());
			foreach ((string name, int limit) in participants)
				c.createNewAgent(name, "Auction.Participant", new object[] { c, "-gui", limit }).start();
			c.createNewAgent(host, "Auction.Host", new object[] { c, "-gui" }).start();
		}

		public AuctionRulesTests()
		{
			// the bidders of an earlier auction here leave the directory when they end
			DFAgentDescription bidders = new DFAgentDescription();
			ServiceDescription sd = new ServiceDescription();
			sd.setType("parts");
			bidders.addServices(sd);
			Printed.Until(() => DFService.search(null, bidders, new SearchConstraints()).Length == 0);
		}

		[Fact]
		public void AHostWhoseBiddersCannotPayTheStartPriceClosesTheAuction()
		{
			using Printed printed = new Printed();
			// Names differ from test to test because the registry adds each name only once, and an
			// earlier agent may still be registered.
			Start("Host1", ("Poor1", 50), ("Poor2", 99));

			string output = printed.WaitFor(o => o.Contains("[Host]: Time is out. Auction's closing."));
			Assert.Contains("[Poor1]: current price is 100\n[Poor1]: too much. I'm leaving.", output);
			Assert.Contains("[Poor2]: current price is 100\n[Poor2]: too much. I'm leaving.", output);
			Assert.DoesNotContain("won", output);
		}

		[Fact]
		public void TheLeadingBidderDoesNotBidAgainstItselfAndWinsAtItsBid()
		{
			using Printed printed = new Printed();
			Start("Host2", ("Rich", 1000));

			// a bid equal to the price is no bid: then nobody wins, and the host closes
			string output = printed.WaitFor(o => o.Contains("[Rich]: I won") || o.Contains("[Host]: Time is out"));
			Assert.Single(Regex.Matches(output, @"\[Rich\]: current price is \d+"));
			Match won = Regex.Match(output, @"\[Rich\]: I won at price (\d+)");
			if (won.Success)
				Assert.InRange(int.Parse(won.Groups[1].Value), 101, 299);
		}

		[Fact]
		public void ABidThatIsNotAboveTheCurrentPriceDoesNotCount()
		{
			using Printed printed = new Printed();
			Probe bidder = Probe.Start("Bidder");
			DFAgentDescription dfd = new DFAgentDescription();
			dfd.setName(bidder.getAID());
			ServiceDescription sd = new ServiceDescription();
			sd.setType("parts");
			dfd.addServices(sd);
			DFService.register(bidder, dfd);
			Start("Host3");

			// The reply keeps the first message's performative and conversation and goes back to
			// its sender. A timeout gives null, and the test then fails here.
			ACLMessage bid = bidder.blockingReceive(5000).createReply();
			bid.setContent("150");
			bidder.send(bid);
			ACLMessage cfp = bidder.blockingReceive(5000);
			Assert.Equal("150", cfp.getContent());
			bid = cfp.createReply();
			bid.setContent("150");
			bidder.send(bid);
			// Repeating 150 bids no more than the current price, so the next message must be the
			// END one, whose content is Bidder.
			ACLMessage end = bidder.blockingReceive(10000);
			bidder.takeDown();
			Assert.Equal("END", end.getProtocol());
			Assert.Equal("Bidder", end.getContent());
		}
	}
}
