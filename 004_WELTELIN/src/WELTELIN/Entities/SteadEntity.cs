/*
 * Maps a land-plot record onto typed accessors. The properties fetch entries from the inherited
 * Fields collection by string key and cast them to typed field classes. The static Open and
 * OpenFrom methods obtain instances through BaseObject.GetInstance or through a supplied
 * Apartment. The two KernelGetObject overrides make the framework build SteadEntity objects for
 * this definition.
 */
using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using WELTELIN.Entities;

namespace WELTELIN.Entities
{
    /// <summary>
    /// Record entity for a land plot; each instance is bound to the data definition "WELTELIN.STEAD"
    /// unless a subclass passes another name.
    /// </summary>
    [Serializable]
    public class SteadEntity: WELTELINDataObject
    {
		/// <summary>
		/// The constructor and both Open methods repeat this name as literals rather than using the
		/// constant, so a rename must touch every copy.
		/// </summary>
		public const string _Entity = "WELTELIN.STEAD";

		/// <summary>
		/// Each StepString holds the same key that the matching property below uses as a literal
		/// index into Fields. The properties never read these statics, so the two spellings must be
		/// kept identical by hand.
		/// </summary>
		static readonly public StepString STEADGUID = new StepString("STEADGUID");
		
		static readonly public StepString NUMBER = new StepString("NUMBER");
		
		static readonly public StepString REGIONCODE = new StepString("REGIONCODE");
		
		static readonly public StepString POSTALCODE = new StepString("POSTALCODE");
		
		static readonly public StepString IFNSFL = new StepString("IFNSFL");
		
		static readonly public StepString TERRIFNSFL = new StepString("TERRIFNSFL");
		
		static readonly public StepString IFNSUL = new StepString("IFNSUL");
		
		static readonly public StepString TERRIFNSUL = new StepString("TERRIFNSUL");
		
		static readonly public StepString OKATO = new StepString("OKATO");
		
		static readonly public StepString OKTMO = new StepString("OKTMO");
		
		static readonly public StepString UPDATEDATE = new StepString("UPDATEDATE");
		
		static readonly public StepString PARENTGUID = new StepString("PARENTGUID");
		
		static readonly public StepString STEADID = new StepString("STEADID");
		
		static readonly public StepString PREVID = new StepString("PREVID");
		
		static readonly public StepString NEXTID = new StepString("NEXTID");
		
		static readonly public StepString OPERSTATUS = new StepString("OPERSTATUS");
		
		static readonly public StepString STARTDATE = new StepString("STARTDATE");
		
		static readonly public StepString ENDDATE = new StepString("ENDDATE");
		
		static readonly public StepString CADNUM = new StepString("CADNUM");
		
		/// <summary>
		/// Unlike the other keys, this one is mixed case, matching the "IsDelete" lookup in the
		/// IsDelete property; keep the same spelling in both places.
		/// </summary>
		static readonly public StepString ISDELETE = new StepString("IsDelete");
		
		static readonly public StepString LIVESTATUS = new StepString("LIVESTATUS");
		
		static readonly public StepString DIVTYPE = new StepString("DIVTYPE");
		
		static readonly public StepString NORMDOC = new StepString("NORMDOC");
		

        #region " Конструкторы "
        public SteadEntity()
            : base("WELTELIN.STEAD")
        { 
        }

        protected SteadEntity(string DataName)
            : base(DataName)
        { 
        }

        protected SteadEntity(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { 
        }

        protected SteadEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { 
        }

        /// <summary>
        /// This factory is called with a definition, a partition and a key, and overriding it is
        /// what makes those records come back typed as SteadEntity.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription definition, Apartment partition, object key)
        {
            return new SteadEntity(definition, partition, key);
        }

        /// <summary>
        /// Creates a blank instance that carries only this.DataName. Because it always builds a
        /// SteadEntity, a subclass that does not override it receives SteadEntity objects from this
        /// path.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SteadEntity(this.DataName);
        }
		

		#region " Свойства (только чтение) STEAD "
		
		/// <summary>
		/// Each getter looks the field up on every call and casts it directly. A field whose type
		/// differs from the declared one throws InvalidCastException instead of yielding null.
		/// </summary>
		public GuidField SteadGuid
		{
			get
			{
				return (GuidField)this.Fields["STEADGUID"];
			}
		}
		
		public StringField Number
		{
			get
			{
				return (StringField)this.Fields["NUMBER"];
			}
		}
		
		public StringField RegionCode
		{
			get
			{
				return (StringField)this.Fields["REGIONCODE"];
			}
		}
		
		public StringField PostalCode
		{
			get
			{
				return (StringField)this.Fields["POSTALCODE"];
			}
		}
		
		public StringField IfnsFl
		{
			get
			{
				return (StringField)this.Fields["IFNSFL"];
			}
		}
		
		public StringField TerrIfnsFl
		{
			get
			{
				return (StringField)this.Fields["TERRIFNSFL"];
			}
		}
		
		public StringField IfnsUl
		{
			get
			{
				return (StringField)this.Fields["IFNSUL"];
			}
		}
		
		public StringField TerrIfnsUl
		{
			get
			{
				return (StringField)this.Fields["TERRIFNSUL"];
			}
		}
		
		public StringField Okato
		{
			get
			{
				return (StringField)this.Fields["OKATO"];
			}
		}
		
		public StringField Oktmo
		{
			get
			{
				return (StringField)this.Fields["OKTMO"];
			}
		}
		
		public DateTimeField UpdateDate
		{
			get
			{
				return (DateTimeField)this.Fields["UPDATEDATE"];
			}
		}
		
		public GuidField ParentGuid
		{
			get
			{
				return (GuidField)this.Fields["PARENTGUID"];
			}
		}
		
		public GuidField SteadId
		{
			get
			{
				return (GuidField)this.Fields["STEADID"];
			}
		}
		
		public GuidField PrevId
		{
			get
			{
				return (GuidField)this.Fields["PREVID"];
			}
		}
		
		public GuidField NextId
		{
			get
			{
				return (GuidField)this.Fields["NEXTID"];
			}
		}
		
		public IntField OperStatus
		{
			get
			{
				return (IntField)this.Fields["OPERSTATUS"];
			}
		}
		
		public DateTimeField StartDate
		{
			get
			{
				return (DateTimeField)this.Fields["STARTDATE"];
			}
		}
		
		public DateTimeField EndDate
		{
			get
			{
				return (DateTimeField)this.Fields["ENDDATE"];
			}
		}
		
		public StringField CadNum
		{
			get
			{
				return (StringField)this.Fields["CADNUM"];
			}
		}
		
		public BoolField IsDelete
		{
			get
			{
				return (BoolField)this.Fields["IsDelete"];
			}
		}
		
		/// <summary>
		/// Both status properties are read through the same ChoiceField cast.
		/// </summary>
		public ChoiceField LiveStatus
		{
			get
			{
				return (ChoiceField)this.Fields["LIVESTATUS"];
			}
		}
		
		public ChoiceField DivType
		{
			get
			{
				return (ChoiceField)this.Fields["DIVTYPE"];
			}
		}
		
		#endregion
		
		#region " Свойства чтения/записи STEAD "
		
		/// <summary>
		/// Unlike the properties above, this one exposes the field's Value rather than the field
		/// object. The getter casts Value to NORMDOC, and the setter stores the assigned object as
		/// is, with no type check on this side.
		/// </summary>
		public NORMDOC NormDoc
		{
			get
			{
				return (NORMDOC)this.Fields["NORMDOC"].Value;
			}
			set
			{
				this.Fields["NORMDOC"].Value = value;
			}
		}
		
		#endregion
		
		#region " Методы сущности STEAD "
		
		/// <summary>
		/// isNew defaults to true, so calling Open() with no arguments requests a new record. The
		/// result is cast, so an object of another type registered under this name throws
		/// InvalidCastException.
		/// </summary>
		public static SteadEntity Open(bool isNew = true, Apartment partition = null)
		{
			// The object cast forces a reference comparison, bypassing any == overload Apartment
			// may define.
			if ((object)partition == null)
				return (SteadEntity)BaseObject.GetInstance("WELTELIN.STEAD", isNew);
			else
				return (SteadEntity)partition.GetInstance("WELTELIN.STEAD", isNew);
		}

		/// <summary>
		/// This follows the same null-partition routing as Open, but passes the lookup key through
		/// to GetInstance unchanged.
		/// </summary>
		public static SteadEntity OpenFrom(object key, Apartment partition = null)
		{
			if ((object)partition == null)
				return (SteadEntity)BaseObject.GetInstance("WELTELIN.STEAD", key);
			else
				return (SteadEntity)partition.GetInstance("WELTELIN.STEAD", key);
		}
		
		#endregion
		
        #endregion
    }
}
