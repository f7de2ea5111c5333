using jade.core;
using jade.core.behaviours;

namespace Tests
{
	/// <summary>An agent that a test sends and receives through; it answers nothing by itself.</summary>
	public class Probe : Agent
	{
		/// <summary>Starts a probe under that name and returns it.</summary>
		public static Probe Start(string name)
		{
			// setup stores the created agent in this one-element array, passed as its argument.
			Probe[] probe = new Probe[1];
			Runtime.instance().createMainContainer(new ProfileImpl()).createNewAgent(name, typeof(Probe).FullName, new object[] { probe }).start();
			return probe[0];
		}

		public override void setup()
		{
			((Probe[])getArguments()[0])[0] = this;
			addBehaviour(new Idle());
		}

		private class Idle : SimpleBehaviour
		{
			public override void action()
			{
				// Waits for messages; done never returns true, so the probe stays alive.
				block(int.MaxValue);
			}

			public override bool done()
			{
				return false;
			}
		}
	}
}
