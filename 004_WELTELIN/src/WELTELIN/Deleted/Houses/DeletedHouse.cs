/*
 * Wraps one record of the WELTELIN.DEL_HOUSE data set as a typed object. Each property getter
 * fetches the record's field collection from AccessorHolder, finds a field by its stored name and
 * casts it to a value wrapper such as GuidValue, TextValue, DateValue or SmallIntValue. NormDoc is
 * the one property that can also be set, and it converts the field to and from a NormDoc object
 * instead of returning the raw field. Static Load and LoadByKey use the default loaders, or the
 * partition-aware ones when a partition is given. The clone and copy overrides let the base
 * produce new instances of this same type, and the static constructor builds a PropertyKey for
 * each field name the getters use.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime;
/// <summary>
/// Класс для работы с сущностью "DEL_HOUSE" - Домовладения
/// <summary>
namespace Weltelin.Deleted.Houses
{
    #region Entity DEL_HOUSE - Домовладения
    [Serializable]
    public partial class DeletedHouse : EntityBase.DataObjectBase
	{
		#region Constructors
		/// <summary>
		/// Binds the record to the "WELTELIN.DEL_HOUSE" data name, which must stay identical to the
		/// name used in Load and LoadByKey so that created and loaded records share one definition.
		/// </summary>
		public DeletedHouse() : base("WELTELIN.DEL_HOUSE")
		{
		}

		/// <summary>
		/// Lets a derived class bind to a data name other than the default; CreateCopy uses it to
		/// keep the source record's name.
		/// </summary>
		protected DeletedHouse(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// Builds an instance for an existing object definition, partition and primary key value;
		/// CreateClone is its caller here.
		/// </summary>
		protected DeletedHouse(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor; it hands the stored state to the base so a serialized
		/// record comes back as a DeletedHouse.
		/// </summary>
		protected DeletedHouse(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Called back by the base when it needs another instance for a given definition, partition
		/// and key; returning this subclass keeps typed property access on clones.
		/// </summary>
		protected override Records.DataRecord CreateClone(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue)
		{
			return new DeletedHouse(od, apartment, pkValue);
		}

		protected override Records.DataRecord CreateCopy()
		{
			// The data name is read from this record rather than fixed to "WELTELIN.DEL_HOUSE", so
			// a record bound to another name through the protected constructor is copied under
			// that name.
			return new DeletedHouse(DataAccess.EntityCopier.GetDataName(this));
		}
		#endregion
    
		#region Properties
        #region Первичный ключ		
		/// <summary>
        /// Идентификатор записи		
		/// </summary>
        public Values.GuidValue HouseId
		{
			get 
			{
				// Every getter fetches the field set anew and looks the field up by its stored
				// name. The strings keep their own casing, here "HouseID" for HouseId, so take
				// them from the data definition and not from the property name.
				return (Values.GuidValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "HouseID");
            }
		}
        #endregion		
        #region Реквизиты		
		/// <summary>
        /// Глобальный уникальный идентификатор адреса объекта		
		/// </summary>
        public Values.GuidValue HouseGuid
		{
			get 
			{
				return (Values.GuidValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "HouseGUID");
            }
		}		
		/// <summary>
        /// Почтовый индекс		
		/// </summary>
        public Texts.TextValue PostalCode
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "PostalCode");
            }
		}		
		/// <summary>
        /// Код ИФНС ФЛ 		
		/// </summary>
        public Texts.TextValue Ifnsfl
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "IFNSFL");
            }
		}		
		/// <summary>
        /// Код территориального участка ИФНС ФЛ		
		/// </summary>
        public Texts.TextValue TerrIfnsfl
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "TERRIFNSFL");
            }
		}		
		/// <summary>
        /// Код ИФНС ЮЛ		
		/// </summary>
        public Texts.TextValue Ifnsul
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "IFNSUL");
            }
		}		
		/// <summary>
        /// Код территориального участка ИФНС ЮЛ		
		/// </summary>
        public Texts.TextValue TerrIfnsul
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "TERRIFNSUL");
            }
		}		
		/// <summary>
        /// OKATO		
		/// </summary>
        public Texts.TextValue Okato
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "OKATO");
            }
		}		
		/// <summary>
        /// OKTMO		
		/// </summary>
        public Texts.TextValue Oktmo
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "OKTMO");
            }
		}		
		/// <summary>
        /// Дата  внесения (обновления) записи		
		/// </summary>
        public Dates.DateValue UpdateDate
		{
			get 
			{
				return (Dates.DateValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "UpdateDate");
            }
		}		
		/// <summary>
        /// Номер дома		
		/// </summary>
        public Texts.TextValue HouseNum
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "HouseNum");
            }
		}		
		/// <summary>
        /// Признак владения		
		/// </summary>
        public Statuses.SmallIntValue EstStatus
		{
			get 
			{
				// EstStatus, StatStatus and Counter come back as SmallIntValue wrappers, not plain
				// numbers, and the cast has to agree with the type stored for the field.
				return (Statuses.SmallIntValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "ESTSTATUS");
            }
		}		
		/// <summary>
        /// Номер корпуса		
		/// </summary>
        public Texts.TextValue BuildNum
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "BUILDNUM");
            }
		}		
		/// <summary>
        /// Номер строения		
		/// </summary>
        public Texts.TextValue StrucNum
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "StrucNum");
            }
		}		
		/// <summary>
        /// Признак строения		
		/// </summary>
        public Texts.TextValue StrStatus
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "StrStatus");
            }
		}		
		/// <summary>
        /// GUID записи родительского объекта (улица, населенный пункт и т.п.)		
		/// </summary>
        public Values.GuidValue AoGuid
		{
			get 
			{
				return (Values.GuidValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "AOGUID");
            }
		}		
		/// <summary>
        /// Начало действия записи		
		/// </summary>
        public Dates.DateValue StartDate
		{
			get 
			{
				return (Dates.DateValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "StartDate");
            }
		}		
		/// <summary>
        /// Окончание действия записи		
		/// </summary>
        public Dates.DateValue EndDate
		{
			get 
			{
				return (Dates.DateValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "EndDate");
            }
		}		
		/// <summary>
        /// Cостояние дома		
		/// </summary>
        public Statuses.SmallIntValue StatStatus
		{
			get 
			{
				return (Statuses.SmallIntValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "StatStatus");
            }
		}		
		/// <summary>
        /// Счетчик записей домов для КЛАДР 4		
		/// </summary>
        public Statuses.SmallIntValue Counter
		{
			get 
			{
				return (Statuses.SmallIntValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "Counter");
            }
		}		
		/// <summary>
        /// Кадастровый номер		
		/// </summary>
        public Texts.TextValue CadNum
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "CadNum");
            }
		}		
		/// <summary>
        /// Статус дома		
		/// </summary>
        public Flags.FlagValue IsDelete
		{
			get 
			{
				return (Flags.FlagValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "IsDelete");
            }
		}		
		/// <summary>
        /// Тип деления		
		/// </summary>
        public Types.DivisionType DivType
		{
			get 
			{
				// DIVTYPE is the only field read as a dedicated DivisionType from the Types
				// namespace instead of a generic value wrapper.
				return (Types.DivisionType)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "DIVTYPE");
            }
		}		
		/// <summary>
        /// Норматив отделения		
		/// </summary>
        public global::NormDocs.NormDoc NormDoc
		{
			get 
			{
				// global:: is needed because inside Weltelin.Deleted the name NormDocs would
				// resolve to Weltelin.Deleted.NormDocs, the namespace of DeletedNormDoc, not the
				// root NormDocs namespace. The field passes through ValueConverter.GetObject, so
				// callers get an object rather than the raw field.
				return (global::NormDocs.NormDoc)DataAccess.ValueConverter.GetObject(DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "NormDOC"));
            }
            set
			{
				// Writes through the same "NormDOC" field the getter reads, so the value set here
				// is the one the next get converts back.
				DataAccess.ValueWriter.SetObject(DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "NormDOC"), value);
            }
		}		
        #endregion
		#endregion

        #region Queries
		/// <summary>
		/// Without a partition the record comes from TableLoader; with one, ContextTableLoader
		/// loads it for that partition. flag defaults to true and is passed on unchanged. The
		/// result is cast to DeletedHouse, so a null from the loader comes back as null.
		/// </summary>
		public static DeletedHouse Load(bool flag = true, Sessions.Partition partition = null)
        {
			if (partition == null)
				return (DeletedHouse)DataAccess.TableLoader.Load("WELTELIN.DEL_HOUSE", flag);
			return (DeletedHouse)DataAccess.ContextTableLoader.Load(partition, "WELTELIN.DEL_HOUSE", flag);
		}
        /// <summary>
        /// Uses the same split as Load, but finds the record by key through TableFactory or
        /// ContextTableFactory, passing key on as given.
        /// </summary>
        public static DeletedHouse LoadByKey(object key, Sessions.Partition partition = null)
        {
			if (partition == null)
				return (DeletedHouse)DataAccess.TableFactory.Find("WELTELIN.DEL_HOUSE", key);
			return (DeletedHouse)DataAccess.ContextTableFactory.Find(partition, "WELTELIN.DEL_HOUSE", key);
        }
        #endregion

		#region Property keys
		/// <summary>
		/// Runs once before the type is first used and builds one PropertyKey per field, 24 in all,
		/// matching the 24 property getters name for name. A new property needs both its getter
		/// string and a key here, spelled the same way.
		/// </summary>
		static DeletedHouse()
		{
			HouseIdKey = new Metadata.PropertyKey("HouseID"); 
			HouseGuidKey = new Metadata.PropertyKey("HouseGUID"); 
			PostalCodeKey = new Metadata.PropertyKey("PostalCode");
			IfnsflKey = new Metadata.PropertyKey("IFNSFL");
			TerrIfnsflKey = new Metadata.PropertyKey("TERRIFNSFL");
			IfnsulKey = new Metadata.PropertyKey("IFNSUL");
			TerrIfnsulKey = new Metadata.PropertyKey("TERRIFNSUL");
			OkatoKey = new Metadata.PropertyKey("OKATO");
			OktmoKey = new Metadata.PropertyKey("OKTMO");
			UpdateDateKey = new Metadata.PropertyKey("UpdateDate");
			HouseNumKey = new Metadata.PropertyKey("HouseNum");
			EstStatusKey = new Metadata.PropertyKey("ESTSTATUS");
			BuildNumKey = new Metadata.PropertyKey("BUILDNUM");
			StrucNumKey = new Metadata.PropertyKey("StrucNum");
			StrStatusKey = new Metadata.PropertyKey("StrStatus");
			AoGuidKey = new Metadata.PropertyKey("AOGUID");
			StartDateKey = new Metadata.PropertyKey("StartDate");
			EndDateKey = new Metadata.PropertyKey("EndDate");
			StatStatusKey = new Metadata.PropertyKey("StatStatus");
			CounterKey = new Metadata.PropertyKey("Counter");
			CadNumKey = new Metadata.PropertyKey("CadNum");
			IsDeleteKey = new Metadata.PropertyKey("IsDelete");
			DivTypeKey = new Metadata.PropertyKey("DIVTYPE");
			NormDocKey = new Metadata.PropertyKey("NormDOC");
		}
		#endregion
	}
	#endregion
}
