/*
 * Defines an agent that answers SUBSCRIBE messages through a ResponderBehaviour. Accepted
 * subscriptions go into one list, which the subscription manager fills and empties and the
 * behaviour's timer reads to send notifications.
 */
using jade.core;
using jade.core.behaviours;

using jade.proto;
using jade.lang.acl;
using java.util;


namespace PerfTest
{
  class Responder: Agent
  {
    
    /// <summary>
    /// This same list instance is handed to both SMmanager and ResponderBehaviour.
    /// </summary>
    ArrayList subscriptions =new ArrayList();

    public  override void setup()
    { 

     
      SMmanager sm = new SMmanager(subscriptions);
      say("here");
      MessageTemplate mt = MessageTemplate.MatchPerformative( ACLMessage.SUBSCRIBE );
      addBehaviour(new ResponderBehaviour (this,mt,sm,subscriptions));
    }


    void  say(string msg)
    {
      System.Console.WriteLine("["+this.getLocalName()+"]: "+msg);
    }
    
        
      class SMmanager:SubscriptionResponder.SubscriptionManager{
        ArrayList subscriptions;
        public SMmanager(ArrayList subscriptionsP){
        subscriptions = subscriptionsP;
        }

       ///////////subscription manager implementation ...
      public bool register(SubscriptionResponder.Subscription s){
        System.Console.WriteLine("register");
        // Every subscription is added and accepted, because the method returns true
        // unconditionally.
        subscriptions.add(s);
        return true;
      }

      public bool deregister(SubscriptionResponder.Subscription s){
        System.Console.WriteLine("deregister"+s.getMessage().getContent());
        // The deregistration is logged with the subscription message's content before the
        // subscription is removed from the shared list.
        subscriptions.remove(s);
        return true;
      }

  }// END OF INNER CLASS SMmanager

  }// END OF CLASS Responder

}
