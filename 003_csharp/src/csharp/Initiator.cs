/*
 * Sets up an initiator agent that reads its pair index from its start arguments and runs a
 * subscription behaviour aimed at the responder with the same index.
 */
namespace PerfTest
{
  using System;
  using jade.core;
  using jade.wrapper;
  using jade.proto;
  using jade.lang.acl;
  using jade.core.behaviours;
  using java.util;


  class Initiator:Agent
  {

    public  override  void setup()
    {
      // Index 2 is the zero-based pair number that BootStrap passes.
      int pairNumber = (int) this.getArguments()[2];
      say("here");
      ACLMessage msgT = new ACLMessage(ACLMessage.SUBSCRIBE);
      addBehaviour(new InitiatorBehaviour(this,msgT, pairNumber));

    }


    void  say(string msg)
    {
      System.Console.WriteLine("["+this.getLocalName()+"]: "+msg);
    }


  }

}
