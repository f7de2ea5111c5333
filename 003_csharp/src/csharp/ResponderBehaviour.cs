/*
 * Responds to subscriptions and adds a waker that fires at once and sends a numbered INFORM to
 * every registered subscription. It then rearms itself with no delay until the count passes
 * BootStrap.MesCount.
 */
namespace PerfTest
{
  using System;
  using jade.core;
  using jade.proto;
  using jade.lang.acl;
  using jade.core.behaviours;
  using java.util;


  class ResponderBehaviour:SubscriptionResponder
  {
    private ArrayList subscriptions;

    void  say(String msg)
    {
      Console.WriteLine("["+myAgent.getLocalName()+"]: "+msg);
    }
    
    
    public  ResponderBehaviour(Agent a,MessageTemplate mt,SubscriptionResponder.SubscriptionManager sm,ArrayList subscriptionsP):base(a,mt,sm)
    {
      subscriptions = subscriptionsP;
      myAgent.addBehaviour(new clockBehaviour(myAgent,subscriptions));
    }

    private class clockBehaviour:WakerBehaviour
    {
      private ArrayList subscriptions;

      private bool end = false;

      private int mesCount = 0;
      
      /// <summary>
      /// One message object is reused, and only its content changes on each wake.
      /// </summary>
      private ACLMessage msg = new ACLMessage(ACLMessage.INFORM);


      public  clockBehaviour(Agent a,ArrayList subscriptionsP):base(a,0L)
      {
        this.subscriptions = subscriptionsP;
      }
    

      public override void onWake()
      {
        msg.setContent(this.mesCount.ToString());
        Iterator it = subscriptions.iterator();
        while (it.hasNext())
        {
          SubscriptionResponder.Subscription s = (SubscriptionResponder.Subscription) it.next();
          s.notify(msg);
        }
        mesCount++;

        // The stop condition is checked only at multiples of 100. With MesCount 100000, it stops
        // once mesCount reaches 100100, after contents 0 to 100099 have been sent.
        if ((mesCount % 100)==0)
        {
          if (mesCount > BootStrap.MesCount)
          {
            say("ends");
            return;
          }
        }
        // Rearming with zero delay makes the waker fire again on the next scheduling pass.
        reset(0L);
        
      }


      private void  say(string msg)
      {
        Console.WriteLine("["+myAgent.getLocalName()+"]: "+msg);
      }
    }
  }
}
