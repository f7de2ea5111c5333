/*
 * Starts a main JADE container and launches PairsCount numbered responder and initiator agent
 * pairs, where each initiator subscribes to the responder with its own number.
 */
namespace PerfTest
{
  using System;
  using jade.core;

  using jade.wrapper;

  class BootStrap
  {
    public  static  int PairsCount = 50;

    public  static  int MesCount = 100000;

    static void Main(string[] args)
    {
      try
      {
      Runtime rt = Runtime.instance();

      Profile p = new ProfileImpl();

      AgentContainer cp = rt.createMainContainer(p);

      for (int i = 0;i< PairsCount; i++)
      {
        // Each responder is started before its initiator. Both get the container, "-gui" and the
        // zero-based index i as arguments, while their names are one-based.
        cp.createNewAgent("Responder"+(i+1),"PerfTest.Responder",new Object[]{cp,"-gui",i}).start();
        cp.createNewAgent("Initiator"+(i+1),"PerfTest.Initiator",new Object[]{cp,"-gui",i}).start();
      }

      }
      catch (Exception e)
      {
        Console.WriteLine("\n\t!!!Exception has occured {0}\n", e);
        Console.WriteLine(e.StackTrace);
        Console.WriteLine("termination... CTL+C  \n");
      }

    }
  }

}
