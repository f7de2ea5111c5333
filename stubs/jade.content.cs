// Stand-in for the JADE platform (jade.content): message content written and read through an ontology. Not JADE itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using jade.content.lang;
using jade.content.onto;
using jade.core;
using jade.lang.acl;

namespace jade.content
{
	public interface Term
	{
	}

	public interface Concept : Term
	{
	}

	public interface ContentElement
	{
	}

	public interface Predicate : ContentElement
	{
	}

	public interface AgentAction : Concept, ContentElement
	{
	}

	/// <summary>An agent's codecs and ontologies, by name: a message's language and ontology pick them.</summary>
	public class ContentManager
	{
		private readonly Dictionary<string, Codec> languages = new Dictionary<string, Codec>();
		private readonly Dictionary<string, Ontology> ontologies = new Dictionary<string, Ontology>();

		public void registerLanguage(Codec codec)
		{
			languages[codec.getName()] = codec;
		}

		public void registerOntology(Ontology ontology)
		{
			ontologies[ontology.getName()] = ontology;
		}

		public void fillContent(ACLMessage msg, ContentElement element)
		{
			// A language or ontology that was never registered makes this dictionary lookup throw
			// KeyNotFoundException in this stub, whereas JADE's ContentManager throws
			// CodecException or OntologyException.
			msg.setContent(languages[msg.getLanguage()].encode(ontologies[msg.getOntology()], element));
		}

		public ContentElement extractContent(ACLMessage msg)
		{
			return (ContentElement)languages[msg.getLanguage()].decode(ontologies[msg.getOntology()], msg.getContent());
		}
	}
}

namespace jade.content.lang
{
	public abstract class Codec
	{
		private readonly string name;

		protected Codec(string name)
		{
			this.name = name;
		}

		public string getName()
		{
			return name;
		}

		internal abstract string encode(Ontology ontology, object element);

		internal abstract object decode(Ontology ontology, string content);
	}
}

namespace jade.content.lang.sl
{
	/// <summary>
	/// SL-style text: (Owns :owner (agent-identifier :name SellerAgent) :item (Cd :name "Epic" :price 10.0)),
	/// a list as (sequence ...). Slots are those of the element's schema; empty ones are left out.
	/// </summary>
	public class SLCodec : Codec
	{
		private static readonly Regex token = new Regex("\\(|\\)|\"(?:[^\"\\\\]|\\\\.)*\"|[^\\s()\"]+");

		public SLCodec() : base("fipa-sl")
		{
		}

		internal override string encode(Ontology ontology, object element)
		{
			switch (element)
			{
				case string s:
					return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
				case java.lang.Float f:
					return f.ToString();
				case AID aid:
					return "(agent-identifier :name " + aid.getName() + ")";
				case jade.util.leap.List list:
					string items = "";
					for (java.util.Iterator it = list.iterator(); it.hasNext();)
						items += " " + encode(ontology, it.next());
					return "(sequence" + items + ")";
			}
			ObjectSchema schema = ontology.schemaOf(element.GetType());
			string slots = "";
			foreach (string slot in schema.allSlots())
			{
				object value = accessor(element.GetType(), "get", slot).Invoke(element, null);
				if (value != null)
					slots += " :" + slot + " " + encode(ontology, value);
			}
			return "(" + schema.name + slots + ")";
		}

		internal override object decode(Ontology ontology, string content)
		{
			Queue<string> tokens = new Queue<string>(token.Matches(content).Select(m => m.Value));
			return read(ontology, tokens);
		}

		private object read(Ontology ontology, Queue<string> tokens)
		{
			string t = tokens.Dequeue();
			if (t.StartsWith("\""))
				return Regex.Replace(t.Substring(1, t.Length - 2), "\\\\(.)", "$1");
			if (t != "(")
				return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? new java.lang.Float(d) : (object)t;
			string head = tokens.Dequeue();
			List<object> items = new List<object>();
			Dictionary<string, object> slots = new Dictionary<string, object>();
			while (tokens.Peek() != ")")
			{
				if (tokens.Peek().StartsWith(":"))
					slots[tokens.Dequeue().Substring(1)] = read(ontology, tokens);
				else
					items.Add(read(ontology, tokens));
			}
			tokens.Dequeue();
			if (head == "sequence")
			{
				jade.util.leap.List list = new jade.util.leap.ArrayList();
				items.ForEach(list.add);
				return list;
			}
			if (head == "agent-identifier")
				return new AID((string)slots["name"], true);
			Type type = ontology.schemaOf(head).type;
			object element = Activator.CreateInstance(type);
			foreach (KeyValuePair<string, object> slot in slots)
				accessor(type, "set", slot.Key).Invoke(element, new[] { slot.Value });
			return element;
		}

		/// <summary>The get or set method named after a slot: price gives getPrice and setPrice.</summary>
		private static MethodInfo accessor(Type type, string verb, string slot)
		{
			return type.GetMethod(verb + char.ToUpperInvariant(slot[0]) + slot.Substring(1));
		}
	}
}

namespace jade.content.onto
{
	/// <summary>Named schemas, each mapped to the class that holds its slots.</summary>
	public class Ontology
	{
		private readonly string name;
		private readonly List<ObjectSchema> schemas = new List<ObjectSchema>();

		public Ontology(string name)
		{
			this.name = name;
		}

		public string getName()
		{
			return name;
		}

		public void add(ObjectSchema schema, Type type)
		{
			schema.type = type;
			schemas.Add(schema);
		}

		internal ObjectSchema schemaOf(string name)
		{
			return schemas.First(s => s.name == name);
		}

		internal ObjectSchema schemaOf(Type type)
		{
			return schemas.First(s => s.type == type);
		}
	}

	public abstract class ObjectSchema
	{
		internal readonly string name;
		internal Type type;
		private readonly List<string> slots = new List<string>();
		private ObjectSchema superSchema;

		protected ObjectSchema(string name)
		{
			this.name = name;
		}

		public void add(string slot)
		{
			slots.Add(slot);
		}

		public void addSuperSchema(ObjectSchema superSchema)
		{
			// Replaces any earlier super-schema, so only the last one added counts in allSlots;
			// JADE's ObjectSchema keeps every super-schema added to it.
			this.superSchema = superSchema;
		}

		/// <summary>The super-schema's slots, then its own.</summary>
		internal IEnumerable<string> allSlots()
		{
			return superSchema == null ? slots : superSchema.allSlots().Concat(slots);
		}
	}

	public class ConceptSchema : ObjectSchema
	{
		public ConceptSchema(string name) : base(name)
		{
		}
	}

	public class PredicateSchema : ObjectSchema
	{
		public PredicateSchema(string name) : base(name)
		{
		}
	}

	public class AgentActionSchema : ConceptSchema
	{
		public AgentActionSchema(string name) : base(name)
		{
		}
	}
}
