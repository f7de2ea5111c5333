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
      int numPairs;
      numPairs = (int) ((object []) this.getArguments())[2];
      say("here");
      ACLMessage msgT = new ACLMessage( (int) (ACLMessage.SUBSCRIBE));
      addBehaviour(new InitiatorBehaviour(this,msgT, numPairs));

    }


    void  say(string msg)
    {
      System.Console.WriteLine("["+this.getLocalName()+"]: "+msg);
    }


  }

}
