/*
 * Starts a main agent container and launches a seller agent and then a buyer agent in it, each
 * given the container and "-gui"; a startup exception is only printed.
 */
using jade.wrapper;
using jade.core;

namespace Music
{
	class BootStrap
	{
		private static void Main(string[] args)
		{
			try
			{
				Runtime rt = Runtime.instance();
				Profile p = new ProfileImpl();
				AgentContainer c = rt.createMainContainer(p);
				c.createNewAgent ("SellerAgent", "Music.SellerAgent", new object[2]{ c, "-gui" }).start();
				c.createNewAgent ("BuyerAgent", "Music.BuyerAgent", new object[2]{ c, "-gui" }).start();
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("\n\t!!!Exception has occured {0}\n", e);
				System.Console.WriteLine("termination... CTL+C  \n");
			}
		}
	}
}
