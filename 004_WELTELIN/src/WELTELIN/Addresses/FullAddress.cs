/*
 * Wraps one row of the WELTELIN.FullADDR table as a typed record on top of DataObjectBase. Each
 * property looks up its column by name in the inherited m_Variables and casts it to the matching
 * value type. The static Load and FindByKey helpers fetch a row and cast it back to FullAddress.
 * The CreateFromParts and CreateCopy overrides let the base class build instances of this type
 * rather than plain records.
 */
using System;
using System.Runtime.Serialization;
using Domain;
using EntityBase;
using Flags;
using Metadata;
using Records;
using Sessions;
using Texts;
using Values;


namespace Weltelin.Addresses
{
	/// <summary>
	/// Таблица FullADDR
	/// </summary>
	[Serializable]
	public class FullAddress:DataObjectBase
	{

        #region Constructors

        public FullAddress():base("WELTELIN.FullADDR")
		{
		}

		protected FullAddress(string DataName):base(DataName)
        {
        }
		
		protected FullAddress(ObjectDefinition od, Partition apartment, Object pkValue)
            : base(od, apartment, pkValue)
		{
		}

		protected FullAddress(SerializationInfo info, StreamingContext context):base(info,context)
		{
		}

		#endregion

		/// <summary>
		/// Overrides the base factory so a record built from a definition, partition and key value
		/// is created as a FullAddress.
		/// </summary>
		protected override DataRecord CreateFromParts(ObjectDefinition od, Partition apartment, object by) => new FullAddress(od, apartment, by);

		protected override DataRecord CreateCopy() => new FullAddress(this.DataName);

		public GuidValue AoGuid{get=>(GuidValue) this.m_Variables.Get("AOGUID");}
	
		
		
		public TextValue AddrString{get=>(TextValue) this.m_Variables.Get("AddrString");}
	
		
		
		public GuidValue AddrId{get=>(GuidValue) this.m_Variables.Get("AddrID");}
	
		
		
		public TextValue FullAddrString{get=>(TextValue) this.m_Variables.Get("FullAddrString");}
	
		
		
		public GuidValue HouseGuid{get=>(GuidValue) this.m_Variables.Get("HouseGuid");}
	
		
		
		public FlagValue Actual{get=>(FlagValue) this.m_Variables.Get("Actual");}
	
		

		#region static helpers

		#region select

		/// <summary>
		/// With no partition the static base SelectRecord is called, otherwise the partition's own
		/// SelectRecord; f is passed through unchanged in both branches.
		/// </summary>
		public static FullAddress Load(bool f = true, Partition @as = null)=>@as == null ? (FullAddress)SelectRecord("WELTELIN.FullADDR", f) : (FullAddress)@as.SelectRecord("WELTELIN.FullADDR", f);

		#endregion

		#region old Select Id

		public static FullAddress FindByKey(object f, Partition @as = null)=>@as == null ? (FullAddress)SelectRecord("WELTELIN.FullADDR", f) : (FullAddress)Partition.SelectRecord(@as, "WELTELIN.FullADDR", f);

		#endregion

		static PropertyKey AoGuidKey = new PropertyKey("AOGUID");

		static PropertyKey AddrStringKey = new PropertyKey("AddrString");

		static PropertyKey AddrIdKey = new PropertyKey("AddrID");

		static PropertyKey FullAddrStringKey = new PropertyKey("FullAddrString");

		static PropertyKey HouseGuidKey = new PropertyKey("HouseGuid");

		static PropertyKey ActualKey = new PropertyKey("Actual");

		#endregion


	}

    }
