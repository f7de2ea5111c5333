/*
 * Runs the PerfTest program's entry point in this process with PairsCount set to 2 and waits for
 * two "ends" lines. It then stops every agent and checks that each of the four agents printed
 * "here", that "register" appeared twice, and that each initiator's MI counts ran 1, 2, 3 and so
 * on with none missing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	[Collection("agents in this process")]
	public class PerfTestTests
	{
		[Fact]
		public void EachInitiatorSubscribesAndCountsTheNotificationsItGets()
		{
			using Printed printed = new Printed();
			PerfTest.BootStrap.PairsCount = 2;
			typeof(PerfTest.BootStrap).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

			string output = printed.WaitFor(o => Regex.Matches(o, @"\]: ends").Count == 2);
			jade.core.Runtime.instance().shutDown();
			foreach (string agent in new[] { "Responder1", "Initiator1", "Responder2", "Initiator2" })
				Assert.Contains("[" + agent + "]: here\n", output);
			Assert.Equal(2, Regex.Matches(output, "^register$", RegexOptions.Multiline).Count);
			for (int i = 1; i <= 2; i++)
			{
				int[] counts = Regex.Matches(output, @"\[Initiator" + i + @"\]: AvgTime\d+\n MI = (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
				Assert.NotEmpty(counts);
				Assert.Equal(Enumerable.Range(1, counts.Length), counts);
			}
		}
	}
}
