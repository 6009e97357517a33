// Stand-in for the framework's lexem members the saved filters use (GEst.Expression): a lexem's alias, its copy,
// its XML form (XmlHRSerializer's) and a criteria's items.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GEst.Expression
{
	public abstract partial class Lexem
	{
		/// <summary>Name the lexem is known by in its expression.</summary>
		public string Alias { get; set; }

		public string Xml
		{
			get { return XmlHRSerializer.WriteString(this); }
		}

		/// <summary>A deep copy: changing it leaves this lexem as it is.</summary>
		public Lexem Clone()
		{
			using (var stream = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
				stream.Position = 0;
				return (Lexem)formatter.Deserialize(stream);
			}
		}
	}

	public partial class Criteria
	{
		public IEnumerator InnerEnumerator { get { return items.GetEnumerator(); } }
	}
}
