using System;
using System.Runtime.Serialization;
using Dates;
using Domain;
using EntityBase;
using Metadata;
using Records;
using Sessions;
using Texts;
using Values;

namespace Weltelin.Files
{
	/// <summary>
	/// Таблица WELTELIN_FILE
	/// </summary>
	[Serializable]
	public class WeltelinFile:DataObjectBase
	{
///<summary>
/// Constructor
///</summary>
		public WeltelinFile():base("WELTELIN.WELTELIN_FILE")
		{
		}

#region Constructors

		protected WeltelinFile(string DataName):base(DataName)
		{
        }
		
		protected WeltelinFile(ObjectDefinition od, Partition apartment, Object pkValue)
            : base(od, apartment, pkValue)
		{
		}

		protected WeltelinFile(SerializationInfo info, StreamingContext context):base(info,context)
		{
		}

		#endregion

		/// <summary>
		/// Lets the base class build a WeltelinFile rather than a plain record when loading by key.
		/// </summary>
		protected override DataRecord CreateFromParts(ObjectDefinition od, Partition apartment, object by) => new WeltelinFile(od, apartment, by);

		/// <summary>
		/// The copy gets only the table name; field values are not carried over here.
		/// </summary>
		protected override DataRecord CreateCopy() => new WeltelinFile(this.DataName);

		public GuidValue WeltelinFileId{get=>(GuidValue) this.m_Variables.Get("WeltelinFileID");}
	
		
		
		public TextValue FileName{get=>(TextValue) this.m_Variables.Get("FileName");}
	
		
		
		public DateValue DateLoad{get=>(DateValue) this.m_Variables.Get("DateLoad");}
	
		

		#region static helpers

		#region select

		/// <summary>
		/// Reads through the default store when no partition is given, otherwise through the given
		/// partition; the cast assumes the row maps to WeltelinFile.
		/// </summary>
		public static WeltelinFile Load(bool f = true, Partition @as = null)=>@as == null ? (WeltelinFile)SelectRecord("WELTELIN.WELTELIN_FILE", f) : (WeltelinFile)@as.SelectRecord("WELTELIN.WELTELIN_FILE", f);

		#endregion

		#region old Select Id

		/// <summary>
		/// With a partition this goes through the static Partition.SelectRecord, not the instance
		/// call used by Load.
		/// </summary>
		public static WeltelinFile FindByKey(object f, Partition @as = null)=>@as == null ? (WeltelinFile)SelectRecord("WELTELIN.WELTELIN_FILE", f) : (WeltelinFile)Partition.SelectRecord(@as, "WELTELIN.WELTELIN_FILE", f);

		#endregion

		/// <summary>
		/// These keys repeat the column names used by the getters, so a renamed column must be
		/// changed in both places.
		/// </summary>
		static PropertyKey WeltelinFileIdKey = new PropertyKey("WeltelinFileID");

		static PropertyKey FileNameKey = new PropertyKey("FileName");

		static PropertyKey DateLoadKey = new PropertyKey("DateLoad");

		#endregion


	}

    }
