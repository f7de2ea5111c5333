/*
 * Starts a JADE main container and creates the participant agents `Part1` to `PartN`, then the
 * `Host` agent. Startup failures are caught and printed.
 */
using jade.wrapper;
using jade.core;

namespace Auction
{
	class BootStrap
	{
		public static int participantsCount = 4;
		private static void Main(string[] args)
		{
			try
			{
				Runtime rt = Runtime.instance(); 
				Profile p = new ProfileImpl();
				AgentContainer c = rt.createMainContainer(p);
				for (int i = 0; i < participantsCount; i++)
				    c.createNewAgent ("Part" + (i+1), "Auction.Participant", new object[3]{ c, "-gui", 700+i*100 }).start();
				c.createNewAgent ("Host", "Auction.Host", new object[2]{ c, "-gui" }).start();
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("\n\t!!!Exception has occured {0}\n", e);
				System.Console.WriteLine("termination... CTL+C  \n");
			}
		}
	}
}
