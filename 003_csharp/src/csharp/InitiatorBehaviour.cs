/*
 * Subscribes one initiator to its paired responder and counts every INFORM it gets back, printing
 * an average time after each one. A nested ticker behaviour sweeps the agent's message queue on a
 * fixed period. It puts back messages seen for the first time and drops any message still queued
 * at the next sweep.
 */
namespace PerfTest
{
  using System;
  using jade.core;
  using jade.proto;
  using jade.lang.acl;
  using jade.core.behaviours;
  using java.util;


  class InitiatorBehaviour:SubscriptionInitiator
  {
    private int pairNumber = 0;

    private int mesCount = 0;

    private long EndTick;

    public long getFinalTick()
    {
        return this.EndTick;
    }
        
    public  int getMailCount()
    {
      return mesCount;
    }

    /// <summary>
    /// Set when the behaviour is constructed, so measured times include the subscription round
    /// trip.
    /// </summary>
    private long StartTick = java.lang.System.currentTimeMillis();

    private bool final = false;

    private int GCMsg = 0;

    private GCBehaviour gc = null;

        public long getStartTick() {
            return this.StartTick;
        }


    public  InitiatorBehaviour(Agent a,ACLMessage msg,int pairNumberT):base(a,msg)
    {
      pairNumber = pairNumberT;
      // Sweeps every 100000 ms.
      gc = new GCBehaviour(myAgent,100000,this.GCMsg);
      myAgent.addBehaviour(gc);
    }

    public  override  Vector prepareSubscriptions(ACLMessage subscription)
    {
      Vector inf = new java.util.Vector();
      ACLMessage msg = new ACLMessage(ACLMessage.SUBSCRIBE);
      msg.setContent(this.mesCount.ToString());
      
      // pairNumber is zero-based and responder names are one-based, so index 0 targets
      // "Responder1".
      msg.addReceiver(new AID("Responder"+(pairNumber+1),false));
      inf.add(msg);
      return inf;
    }


    public  override  void  handleInform(ACLMessage inform)
    {
      int num = java.lang.Integer.parseInt(inform.getContent());
      mesCount ++;
      EndTick =  java.lang.System.currentTimeMillis();
      // Integer division of elapsed ms by the configured total, not by mesCount. For example,
      // 250000 ms / 100000 gives 2.
      say("AvgTime"+((EndTick-StartTick)/BootStrap.MesCount)+"\n MI = "+mesCount);
    }

    public int getMesCount()
    {
      return this.mesCount;
    }


    void  say(string msg)
    {
      System.Console.WriteLine("["+myAgent.getLocalName()+"]: "+msg);
    }


    class GCBehaviour:TickerBehaviour
    {
      private Set seen = new HashSet();
      private Set old = new HashSet();
      private int GCMsg = 0;


      public  GCBehaviour(Agent a,long dt, int GCMsgT):base(a,dt)
      {
        this.GCMsg = GCMsgT;
      }

      public int getGCMsgCount()
      {
        return this.GCMsg;
      }
      
      
      /// <summary>
      /// Drains the queue and keeps messages not present at the last sweep in seen, while counting
      /// and discarding those that were. The seen messages are put back, then the sets swap so the
      /// next tick compares against this one.
      /// </summary>
      public override void onTick()
      {
        ACLMessage m = myAgent.receive();
        while (m != null)
        {
          if (!old.contains(m))
          seen.add(m);

          else {
            GCMsg++;
          }
          m = myAgent.receive();
        }
        Iterator it = seen.iterator();
        while (it.hasNext())
        {
          myAgent.putBack((ACLMessage) it.next());
        }
        old.clear();
        Set tmp = old;
        old = seen;
        seen = tmp;
      }
    }
  }
}
