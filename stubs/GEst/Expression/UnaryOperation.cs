// Stand-in for the framework's function lexems (GEst.Expression.UnaryOperation): a function of the expression
// language over its argument lexems, registered by name, evaluated on an object (InternalEvaluate), copied,
// carried in binary process data (its arguments as registered objects) and written as XML (XMLWriter). The
// language's type checker is not rebuilt: Context is only what GetDataType is asked with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using GEst.Common;

namespace GEst.Expression
{
	[Serializable]
	public abstract partial class UnaryOperation : Lexem, ISerializable, ICloneable
	{
		/// <summary>Unix time (ms) of 1900-01-01, the origin of the timestamps the date functions convert.</summary>
		protected const long UnixTimeDx = -2208988800000L;

		private static readonly Dictionary<string, Type> lexemTypes = new Dictionary<string, Type>();

		protected static void registerLexem(string name, Type type)
		{
			lock (lexemTypes)
				lexemTypes[name] = type;
		}

		/// <summary>The function class registered under the name (null when none).</summary>
		public static Type GetLexemType(string name)
		{
			Type type;
			lock (lexemTypes)
				return lexemTypes.TryGetValue(name, out type) ? type : null;
		}

		protected UnaryOperation()
		{
			Lexems = new LexemList();
		}

		protected UnaryOperation(LexemList lexemList)
		{
			Lexems = lexemList;
		}

		protected UnaryOperation(UnaryOperation etalon)
		{
			Lexems = new LexemList((IEnumerable<ILexem>)etalon.Lexems);
		}

		protected UnaryOperation(BinaryReader reader) : this()
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				Lexems.Add((ILexem)reader.ReadObject());
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(Lexems.Count);
			foreach (ILexem lexem in Lexems)
				writer.WriteObject(lexem);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Lexems", Lexems);
		}

		/// <summary>The arguments.</summary>
		public LexemList Lexems { get; private set; }

		public abstract string Name { get; }
		public virtual string Description { get { return Name; } }

		protected abstract object CloneInternal();

		public object Clone()
		{
			return CloneInternal();
		}

		protected abstract object InternalEvaluate(object mainObj, Hashtable parameters);

		public override object Evaluate(object mainObj)
		{
			return InternalEvaluate(mainObj, null);
		}

		public override object Evaluate(object mainObj, Hashtable parameters)
		{
			return InternalEvaluate(mainObj, parameters);
		}

		/// <summary>Writes the arguments (as their text) inside the function's element.</summary>
		public virtual void ToXML(XMLWriter writer)
		{
			foreach (ILexem lexem in Lexems)
				writer.XmlWriter.WriteElementString("lx", "arg", "lexem", lexem.ToString());
		}

		public abstract DataType GetDataType(Context context);

		public override string ToString()
		{
			return Name + "(" + string.Join(", ", Lexems) + ")";
		}
	}

	public abstract partial class Lexem
	{
		/// <summary>The arguments a serialized function was written with.</summary>
		public static LexemList FromSerialization(SerializationInfo info, StreamingContext context)
		{
			return (LexemList)info.GetValue("Lexems", typeof(LexemList));
		}

		/// <summary>The plain value of an evaluation: a field's value, else the result itself.</summary>
		public static object AsValue(object result)
		{
			return EvaluateExtensions.AsValue(result);
		}
	}

	public partial class LexemList
	{
		public Lexem this[int index]
		{
			get { return (Lexem)items[index]; }
		}
	}

	/// <summary>What an expression's type is asked in (the entity it is evaluated on).</summary>
	public partial class Context
	{
	}

	/// <summary>The XML form of expressions being written.</summary>
	public partial class XMLWriter
	{
		public XMLWriter(System.Xml.XmlWriter xmlWriter)
		{
			XmlWriter = xmlWriter;
		}

		public System.Xml.XmlWriter XmlWriter { get; private set; }
	}
}
