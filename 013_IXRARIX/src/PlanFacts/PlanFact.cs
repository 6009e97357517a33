/*
 * Holds one row of plan/fact data as three name-keyed dictionaries: text facts, decimal facts and
 * decimal totals. One constructor fills them from a list of column descriptions and a parallel
 * array of raw values. The other reads them back from a binary stream in the same order WriteTo
 * writes them, so a stream written by WriteTo round-trips.
 */
using System;
using System.Collections.Generic;
using BinaryCollections;
using Facts;

namespace PlanFacts
{
	[Serializable]
	public class PlanFact : FactsBase
	{
		private const string EntityName = "PlanFactStruct";

		private Dictionary<string, string> m_StringFacts;
		private Dictionary<string, decimal> m_DecimalFacts;
		private Dictionary<string, decimal> m_DecimalTotals;
		
		public Dictionary<string, string> GetStringFacts()
		{
			return m_StringFacts;
		}

		public void SetStringFacts( Dictionary<string, string> value )
		{
			m_StringFacts = value;
		}
		
		public Dictionary<string, decimal> GetDecimalFacts()
		{
			return m_DecimalFacts;
		}

		public void SetDecimalFacts( Dictionary<string, decimal> value )
		{
			m_DecimalFacts = value;
		}
		
		public Dictionary<string, decimal> GetDecimalTotals()
		{
			return m_DecimalTotals;
		}

		public void SetDecimalTotals( Dictionary<string, decimal> value )
		{
			m_DecimalTotals = value;
		}

		public string GetTypeName()
		{
			return EntityName;
		}

		public PlanFact( List<PlanFactColumn> Fields, object[] values )
		{
			m_StringFacts = new Dictionary<string, string>();
			m_DecimalFacts = new Dictionary<string, decimal>();
			m_DecimalTotals = new Dictionary<string, decimal>();
			var i = 0;
			foreach( PlanFactColumn f in Fields )
			{
				// values is indexed in step with Fields, so it needs at least Fields.Count
				// entries; DBNull becomes null before the column kind is checked.
				object val = values[ i ] == DBNull.Value ? null : values[ i ];
				switch( f.Kind )
				{
					case PlanFactColumn.ColumnKind.Text:
						GetStringFacts()[ f.Name ] = val != null ? val.ToString() : null;
						break;
					case PlanFactColumn.ColumnKind.Value:
						// A null value becomes 0, while a non-null value must be a boxed decimal,
						// because unboxing a boxed int or double to decimal throws
						// InvalidCastException. A later column with the same name overwrites an
						// earlier one.
						GetDecimalFacts()[ f.Name ] = (decimal)( val ?? 0.0M );
						break;
					case PlanFactColumn.ColumnKind.Total:
						GetDecimalTotals()[ f.Name ] = (decimal)( val ?? 0.0M );
						break;
				}
				i++;
			}
		}
		
		public PlanFact( System.IO.BinaryReader reader )
		{
			m_StringFacts = new Dictionary<string, string>();
			m_DecimalFacts = new Dictionary<string, decimal>();
			m_DecimalTotals = new Dictionary<string, decimal>();
			// The three dictionaries are read in the order WriteTo writes them, and reordering
			// either side would mismatch types on read.
			SetStringFacts( new DictionaryCore<string,string>( reader ).Core );
			SetDecimalFacts( new DictionaryCore<string,decimal>( reader ).Core );
			SetDecimalTotals( new DictionaryCore<string,decimal>( reader ).Core );
		}
		
		public void WriteTo( System.IO.BinaryWriter writer )
		{
			new DictionaryCore<string, string>( GetStringFacts() ).WriteTo( writer );
			new DictionaryCore<string, decimal>( GetDecimalFacts() ).WriteTo( writer );
			new DictionaryCore<string, decimal>( GetDecimalTotals() ).WriteTo( writer );
		}

		public class PlanFactColumn
		{
			public enum ColumnKind
			{
				Text,
				Value,
				Total
			}

			public ColumnKind Kind;
			public string Name;
		}
		
	}
}
