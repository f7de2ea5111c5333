// Stand-in for the JADE platform: the few java.* and jade.util.leap types that the agents call, in plain C#. Not Java, not JADE.
using System.Collections.Generic;
using System.Globalization;

namespace java.lang
{
	public class Long
	{
		public readonly long value;

		public Long(long value)
		{
			this.value = value;
		}
	}

	public class Float
	{
		private readonly float value;

		public Float(double value)
		{
			this.value = (float)value;
		}

		/// <summary>As Java prints it: 10.0, 9.99.</summary>
		public override string ToString()
		{
			// Java switches to exponent form, such as 1.0E7, for large or tiny values. Here "R"
			// gives 1E+07, which is returned without ".0".
			string s = value.ToString("R", CultureInfo.InvariantCulture);
			return s.IndexOf('.') < 0 && s.IndexOf('E') < 0 ? s + ".0" : s;
		}
	}

	public static class Integer
	{
		public static int parseInt(string s)
		{
			return int.Parse(s, CultureInfo.InvariantCulture);
		}
	}

	public static class System
	{
		public static long currentTimeMillis()
		{
			return global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}

namespace java.io
{
	public interface Serializable
	{
	}
}

namespace java.util
{
	public interface Iterator
	{
		bool hasNext();

		object next();
	}

	/// <summary>Walks what a collection held when iterator() was called.</summary>
	class Snapshot : Iterator
	{
		private readonly object[] items;
		private int at;

		public Snapshot(IEnumerable<object> items)
		{
			this.items = new List<object>(items).ToArray();
		}

		public bool hasNext()
		{
			return at < items.Length;
		}

		public object next()
		{
			return items[at++];
		}
	}

	public class ArrayList
	{
		private readonly List<object> items = new List<object>();

		public void add(object o)
		{
			items.Add(o);
		}

		public void remove(object o)
		{
			items.Remove(o);
		}

		public Iterator iterator()
		{
			// This walks a copy, so changing the list meanwhile never throws, whereas Java's
			// iterator fails with ConcurrentModificationException.
			return new Snapshot(items);
		}
	}

	public class Vector : ArrayList
	{
	}

	public interface Set
	{
		void add(object o);

		bool contains(object o);

		void clear();

		Iterator iterator();
	}

	public class HashSet : Set
	{
		private readonly HashSet<object> items = new HashSet<object>();

		public void add(object o)
		{
			items.Add(o);
		}

		public bool contains(object o)
		{
			return items.Contains(o);
		}

		public void clear()
		{
			items.Clear();
		}

		public Iterator iterator()
		{
			return new Snapshot(items);
		}
	}
}

namespace jade.util.leap
{
	public interface Serializable
	{
	}

	public interface List
	{
		void add(object o);

		java.util.Iterator iterator();
	}

	public class ArrayList : java.util.ArrayList, List
	{
	}
}
