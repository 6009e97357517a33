/*
 * Maps a row of WELTELIN.HOUSE onto DataObjectBase, exposing each column as a typed property that
 * fetches its value object from the inherited m_Variables by column name and casts it. Most
 * properties return that value wrapper itself and are read-only. NormDoc instead unwraps the
 * stored Value and also accepts writes. Static Load and FindByKey fetch a row through either the
 * default store or a given Partition, and the factory overrides keep the base class producing
 * House instances.
 */
using System;
using System.Runtime.Serialization;
using Dates;
using Domain;
using EntityBase;
using Flags;
using Metadata;
using Records;
using Sessions;
using Statuses;
using Texts;
using Types;
using Values;

namespace Weltelin.Houses
{
	/// <summary>
	/// Таблица HOUSE
	/// </summary>
	[Serializable]
	public class House : DataObjectBase
	{
        #region Constructors

        /// <summary>
        /// Binds the record to the fixed data name WELTELIN.HOUSE; the protected overload takes any
        /// name, and CreateCopy uses it to keep the current one.
        /// </summary>
        public House() : base("WELTELIN.HOUSE")
        {
        }

        protected House(string DataName) : base(DataName)
        {
        }

        protected House(ObjectDefinition od, Partition apartment, Object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Hands deserialization state to the base constructor, in line with the class's
        /// Serializable attribute.
        /// </summary>
        protected House(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion

        protected override DataRecord CreateFromParts(ObjectDefinition od, Partition apartment, object by) => new House(od, apartment, by);

        /// <summary>
        /// Builds a fresh House and passes on only the current DataName; nothing else from this
        /// instance goes to the constructor.
        /// </summary>
        protected override DataRecord CreateCopy() => new House(this.DataName);

        /// <summary>
        /// Each getter depends on the exact name string passed to Get; if the object stored under
        /// that name is not a GuidValue, the explicit cast throws InvalidCastException.
        /// </summary>
        public GuidValue HouseId{get=>(GuidValue) this.m_Variables.Get("HouseID");}
	
		
		
		public GuidValue HouseGuid{get=>(GuidValue) this.m_Variables.Get("HouseGUID");}
	
		
		
		public TextValue PostalCode{get=>(TextValue) this.m_Variables.Get("PostalCode");}
	
		
		
		public TextValue Ifnsfl{get=>(TextValue) this.m_Variables.Get("IFNSFL");}
	
		
		
		public TextValue TerrIfnsfl{get=>(TextValue) this.m_Variables.Get("TERRIFNSFL");}
	
		
		
		public TextValue IfnsUl{get=>(TextValue) this.m_Variables.Get("IFNSUL");}
	
		
		
		public TextValue TerrIfnsUl{get=>(TextValue) this.m_Variables.Get("TERRIFNSUL");}
	
		
		
		public TextValue Okato{get=>(TextValue) this.m_Variables.Get("OKATO");}
	
		
		
		public TextValue Oktmo{get=>(TextValue) this.m_Variables.Get("OKTMO");}
	
		
		
		public DateValue UpdateDate{get=>(DateValue) this.m_Variables.Get("UpdateDate");}
	
		
		
		public TextValue HouseNum{get=>(TextValue) this.m_Variables.Get("HouseNum");}
	
		
		
		public SmallIntValue EstStatus{get=>(SmallIntValue) this.m_Variables.Get("ESTSTATUS");}
	
		
		
		public TextValue BuildNum{get=>(TextValue) this.m_Variables.Get("BUILDNUM");}
	
		
		
		public TextValue StrucNum{get=>(TextValue) this.m_Variables.Get("StrucNum");}
	
		
		
		public TextValue StrStatus{get=>(TextValue) this.m_Variables.Get("StrStatus");}
	
		
		
		public GuidValue AoGuid{get=>(GuidValue) this.m_Variables.Get("AOGUID");}
	
		
		
		public DateValue StartDate{get=>(DateValue) this.m_Variables.Get("StartDate");}
	
		
		
		public DateValue EndDate{get=>(DateValue) this.m_Variables.Get("EndDate");}
	
		
		
		public SmallIntValue StatStatus{get=>(SmallIntValue) this.m_Variables.Get("StatStatus");}
	
		
		
		public SmallIntValue Counter{get=>(SmallIntValue) this.m_Variables.Get("Counter");}
	
		
		
		public TextValue CadNum{get=>(TextValue) this.m_Variables.Get("CadNum");}
	
		
		
		public FlagValue IsDelete{get=>(FlagValue) this.m_Variables.Get("IsDelete");}
	
		
		
		/// <summary>
		/// DIVTYPE is cast straight to DivisionType rather than to a generic value wrapper, so the
		/// object stored for that column must itself be a DivisionType.
		/// </summary>
		public DivisionType DivType{get=>(DivisionType) this.m_Variables.Get("DIVTYPE");}
	
		
		public NormDocs.NormDoc NormDoc
        {
			// Casts the stored variable's Value rather than the variable itself, so a Value that
			// is not a NormDoc makes the cast throw.
			get => (NormDocs.NormDoc)this.m_Variables.Get("NormDOC").Value;
			// Writes through the same NormDOC variable the getter reads, so the new value is what
			// the next get returns.
			set => this.m_Variables.Get("NormDOC").Value = value;
		}
		

		#region static helpers

		#region select

		public static House Load(bool f = true, Partition @as = null)=>@as == null ? (House)SelectRecord("WELTELIN.HOUSE", f) : (House)@as.SelectRecord("WELTELIN.HOUSE", f);

		#endregion

		#region old Select Id

		/// <summary>
		/// Unlike Load, the partition branch calls the static Partition.SelectRecord with the
		/// partition as its first argument; the key object f is forwarded unchanged.
		/// </summary>
		public static House FindByKey(object f, Partition @as = null)=>@as == null ? (House)SelectRecord("WELTELIN.HOUSE", f) : (House)Partition.SelectRecord(@as, "WELTELIN.HOUSE", f);

		#endregion

		/// <summary>
		/// Each key repeats the exact name string its getter passes to Get, so renaming a column
		/// means changing both places.
		/// </summary>
		static PropertyKey HouseIdKey = new PropertyKey("HouseID");

		static PropertyKey HouseGuidKey = new PropertyKey("HouseGUID");

		static PropertyKey PostalCodeKey = new PropertyKey("PostalCode");

		static PropertyKey IfnsflKey = new PropertyKey("IFNSFL");

		static PropertyKey TerrIfnsflKey = new PropertyKey("TERRIFNSFL");

		static PropertyKey IfnsUlKey = new PropertyKey("IFNSUL");

		static PropertyKey TerrIfnsUlKey = new PropertyKey("TERRIFNSUL");

		static PropertyKey OkatoKey = new PropertyKey("OKATO");

		static PropertyKey OktmoKey = new PropertyKey("OKTMO");

		static PropertyKey UpdateDateKey = new PropertyKey("UpdateDate");

		static PropertyKey HouseNumKey = new PropertyKey("HouseNum");

		static PropertyKey EstStatusKey = new PropertyKey("ESTSTATUS");

		static PropertyKey BuildNumKey = new PropertyKey("BUILDNUM");

		static PropertyKey StrucNumKey = new PropertyKey("StrucNum");

		static PropertyKey StrStatusKey = new PropertyKey("StrStatus");

		static PropertyKey AoGuidKey = new PropertyKey("AOGUID");

		static PropertyKey StartDateKey = new PropertyKey("StartDate");

		static PropertyKey EndDateKey = new PropertyKey("EndDate");

		static PropertyKey StatStatusKey = new PropertyKey("StatStatus");

		static PropertyKey CounterKey = new PropertyKey("Counter");

		static PropertyKey CadNumKey = new PropertyKey("CadNum");

		static PropertyKey IsDeleteKey = new PropertyKey("IsDelete");

		static PropertyKey DivTypeKey = new PropertyKey("DIVTYPE");

		static PropertyKey NormDocKey = new PropertyKey("NormDOC");

		#endregion

	}
}
