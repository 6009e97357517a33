using System;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using Dates;
using Domain;
using EntityBase;
using Flags;
using Metadata;
using NormDocs;
using Records;
using Sessions;
using Statuses;
using Texts;
using Types;
using Values;

namespace AddressObjects2
{
    /// <summary>
    /// Record entity for a land plot; each instance is bound to the data definition "WELTELIN.STEAD"
    /// unless a subclass passes another name.
    /// </summary>
    [Serializable]
    public class SteadEntity: DataObjectBase
    {

		/// <summary>
		/// Property keys mirror the column names used by the getters below; a key and its getter
		/// string must change together.
		/// </summary>
		static readonly public PropertyKey STEADGUID = new PropertyKey("STEADGUID");
		
		static readonly public PropertyKey NUMBER = new PropertyKey("NUMBER");
		
		static readonly public PropertyKey REGIONCODE = new PropertyKey("REGIONCODE");
		
		static readonly public PropertyKey POSTALCODE = new PropertyKey("POSTALCODE");
		
		static readonly public PropertyKey IFNSFL = new PropertyKey("IFNSFL");
		
		static readonly public PropertyKey TERRIFNSFL = new PropertyKey("TERRIFNSFL");
		
		static readonly public PropertyKey IFNSUL = new PropertyKey("IFNSUL");
		
		static readonly public PropertyKey TERRIFNSUL = new PropertyKey("TERRIFNSUL");
		
		static readonly public PropertyKey OKATO = new PropertyKey("OKATO");
		
		static readonly public PropertyKey OKTMO = new PropertyKey("OKTMO");
		
		static readonly public PropertyKey UPDATEDATE = new PropertyKey("UPDATEDATE");
		
		static readonly public PropertyKey PARENTGUID = new PropertyKey("PARENTGUID");
		
		static readonly public PropertyKey STEADID = new PropertyKey("STEADID");
		
		static readonly public PropertyKey PREVID = new PropertyKey("PREVID");
		
		static readonly public PropertyKey NEXTID = new PropertyKey("NEXTID");
		
		static readonly public PropertyKey OPERSTATUS = new PropertyKey("OPERSTATUS");
		
		static readonly public PropertyKey STARTDATE = new PropertyKey("STARTDATE");
		
		static readonly public PropertyKey ENDDATE = new PropertyKey("ENDDATE");
		
		static readonly public PropertyKey CADNUM = new PropertyKey("CADNUM");
		
		/// <summary>
		/// Unlike the other keys, this name is mixed case, and the IsDelete getter looks it up with
		/// the same spelling.
		/// </summary>
		static readonly public PropertyKey ISDELETE = new PropertyKey("IsDelete");
		
		static readonly public PropertyKey LIVESTATUS = new PropertyKey("LIVESTATUS");
		
		static readonly public PropertyKey DIVTYPE = new PropertyKey("DIVTYPE");
		
		static readonly public PropertyKey NORMDOC = new PropertyKey("NORMDOC");
		

        #region " Конструкторы "
        /// <summary>
        /// Public parameterless constructor fixes the data name; subclasses use the protected
        /// overloads to supply their own.
        /// </summary>
        public SteadEntity()
            : base("WELTELIN.STEAD")
        { 
        }

        protected SteadEntity(string DataName)
            : base(DataName)
        { 
        }

        protected SteadEntity(ObjectDefinition od, Partition apartment, object pkValue)
            : base(od, apartment, pkValue)
        { 
        }

        /// <summary>
        /// Deserialization constructor, needed because the type is marked Serializable.
        /// </summary>
        protected SteadEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { 
        }

        /// <summary>
        /// Factory hook used by the base class, so records it creates come back as SteadEntity
        /// rather than a base type.
        /// </summary>
        protected override DataRecord CreateInstance(ObjectDefinition definition, Partition partition, object key)
        {
            return new SteadEntity(definition, partition, key);
        }

        protected override DataRecord Duplicate()
        {
            // Keeps DataName, so a duplicate of a subclass instance stays tied to the same
            // definition.
            return new SteadEntity(this.DataName);
        }
		

		#region " Свойства (только чтение) STEAD "
		
		/// <summary>
		/// Getters cast the stored property object directly; a definition whose column type differs
		/// throws InvalidCastException on access.
		/// </summary>
		public GuidValue SteadGuid
		{
			get
			{
				return (GuidValue)this.Properties["STEADGUID"];
			}
		}
		
		public TextValue Number
		{
			get
			{
				return (TextValue)this.Properties["NUMBER"];
			}
		}
		
		public TextValue RegionCode
		{
			get
			{
				return (TextValue)this.Properties["REGIONCODE"];
			}
		}
		
		public TextValue PostalCode
		{
			get
			{
				return (TextValue)this.Properties["POSTALCODE"];
			}
		}
		
		public TextValue IfnsFl
		{
			get
			{
				return (TextValue)this.Properties["IFNSFL"];
			}
		}
		
		public TextValue TerrIfnsFl
		{
			get
			{
				return (TextValue)this.Properties["TERRIFNSFL"];
			}
		}
		
		public TextValue IfnsUl
		{
			get
			{
				return (TextValue)this.Properties["IFNSUL"];
			}
		}
		
		public TextValue TerrIfnsUl
		{
			get
			{
				return (TextValue)this.Properties["TERRIFNSUL"];
			}
		}
		
		public TextValue Okato
		{
			get
			{
				return (TextValue)this.Properties["OKATO"];
			}
		}
		
		public TextValue Oktmo
		{
			get
			{
				return (TextValue)this.Properties["OKTMO"];
			}
		}
		
		public DateValue UpdateDate
		{
			get
			{
				return (DateValue)this.Properties["UPDATEDATE"];
			}
		}
		
		public GuidValue ParentGuid
		{
			get
			{
				return (GuidValue)this.Properties["PARENTGUID"];
			}
		}
		
		public GuidValue SteadId
		{
			get
			{
				return (GuidValue)this.Properties["STEADID"];
			}
		}
		
		public GuidValue PrevId
		{
			get
			{
				return (GuidValue)this.Properties["PREVID"];
			}
		}
		
		public GuidValue NextId
		{
			get
			{
				return (GuidValue)this.Properties["NEXTID"];
			}
		}
		
		public SmallIntValue OperStatus
		{
			get
			{
				return (SmallIntValue)this.Properties["OPERSTATUS"];
			}
		}
		
		public DateValue StartDate
		{
			get
			{
				return (DateValue)this.Properties["STARTDATE"];
			}
		}
		
		public DateValue EndDate
		{
			get
			{
				return (DateValue)this.Properties["ENDDATE"];
			}
		}
		
		public TextValue CadNum
		{
			get
			{
				return (TextValue)this.Properties["CADNUM"];
			}
		}
		
		public FlagValue IsDelete
		{
			get
			{
				return (FlagValue)this.Properties["IsDelete"];
			}
		}
		
		/// <summary>
		/// Both status properties are read through the same DivisionType cast.
		/// </summary>
		public DivisionType LiveStatus
		{
			get
			{
				return (DivisionType)this.Properties["LIVESTATUS"];
			}
		}
		
		public DivisionType DivType
		{
			get
			{
				return (DivisionType)this.Properties["DIVTYPE"];
			}
		}
		
		#endregion
		
		#region " Свойства чтения/записи STEAD "
		
		/// <summary>
		/// The only writable property; it reads and writes the inner Value, whereas the getters
		/// above return the property object itself.
		/// </summary>
		public NormDoc NormDoc
		{
			get
			{
				// A null Value comes back as null, since a reference cast of null does not throw.
				return (NormDoc)this.Properties["NORMDOC"].Value;
			}
			set
			{
				this.Properties["NORMDOC"].Value = value;
			}
		}
		
		#endregion
		
		#region " Методы сущности STEAD "
		
		/// <summary>
		/// Without a partition the global entity store is used; with one, the item is created or
		/// fetched inside that partition.
		/// </summary>
		public static SteadEntity Open(bool isNew = true, Partition partition = null)
		{
			// The object cast forces a reference comparison, bypassing any == overload Partition
			// may define.
			if ((object)partition == null)
				return (SteadEntity)RaldaVia.Entities.Entity.GetItem("WELTELIN.STEAD", isNew);
			else
				return (SteadEntity)partition.GetItem("WELTELIN.STEAD", isNew);
		}

		/// <summary>
		/// Loads an existing plot by key; without a partition the lookup goes through TableSelect
		/// instead of Entity.
		/// </summary>
		public static SteadEntity OpenFrom(object key, Partition partition = null)
		{
			if ((object)partition == null)
				return (SteadEntity)RaldaVia.Entities.TableSelect.GetItem("WELTELIN.STEAD", key);
			else
				return (SteadEntity)partition.GetItem("WELTELIN.STEAD", key);
		}
		
		#endregion
		
        #endregion
    }
}
