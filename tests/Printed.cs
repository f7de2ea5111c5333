using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
	/// <summary>What a program, run the way a user runs it, printed.</summary>
	static class Program
	{
		public static string Run(string assembly)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, assembly + ".dll")) { RedirectStandardOutput = true };
			using Process p = Process.Start(start);
			// Reading starts before the wait, so a child filling the output pipe is not left
			// blocked until the timeout.
			System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
			bool ended = p.WaitForExit(30000);
			if (!ended)
				p.Kill(true);
			Assert.True(ended, assembly + " did not end by itself");
			return output.Result;
		}
	}

	/// <summary>What the agents started in this process print, while a test runs.</summary>
	sealed class Printed : IDisposable
	{
		private readonly StringWriter text = new StringWriter();
		private readonly TextWriter before = Console.Out;

		public Printed()
		{
			Console.SetOut(text);
		}

		/// <summary>Waits until what is printed so far passes the check, and returns it.</summary>
		public string WaitFor(Func<string, bool> check)
		{
			string now = null;
			Until(() =>
			{
				// Agents print from their own threads; reading under the writer's lock keeps the
				// read apart from those writes.
				lock (Console.Out)
					now = text.ToString();
				return check(now);
			}, () => "not printed in time:\n" + now);
			return now;
		}

		public static void Until(Func<bool> condition, Func<string> failure = null)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.Elapsed.TotalSeconds < 20, failure?.Invoke());
				Thread.Sleep(20);
			}
		}

		public void Dispose()
		{
			Console.SetOut(before);
		}
	}
}
