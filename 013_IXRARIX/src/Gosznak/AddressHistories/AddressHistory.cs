/*
 * Maps one stored record of the IES.ADDRESS_HISTORY data object to typed properties on top of
 * PersistentObjectBase. Every property getter looks up its value in the entity's field collection
 * by a literal stored field name. The id, text, date and code fields are returned by a direct cast
 * of the field object and are read-only. The City, Street, ChangeType and Changeset references go
 * through ValueConverter and can also be written through ValueWriter. Instances come from the
 * static Load and Find helpers, and the base class calls back into Create and CreateCopy to build
 * more objects of this type.
 */
using System;
using System.Runtime.Serialization;
using ObjectDefinition = Data2.ObjectDefinition;
using EntityInstance = EntityModels.EntityInstance;
using PersistentObjectBase = Common.Data.PersistentObjectBase;
using Session = Domain.Session;
using FieldName = FieldNames.FieldName;
using Runtime2;
namespace Gosznak.AddressHistories
{
    [Serializable()]
    public partial class AddressHistory : PersistentObjectBase
    {
        /// <summary>
        /// Binds a new, empty instance to the IES.ADDRESS_HISTORY data name, the same name that
        /// Load and Find pass to the loaders.
        /// </summary>
        public AddressHistory()
            : base("IES.ADDRESS_HISTORY"){}

        /// <summary>
        /// Lets CreateCopy, and any subclass, build an instance for a data name taken from an
        /// existing object instead of the fixed one.
        /// </summary>
        protected AddressHistory(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by Create when the base class materializes a record from its definition, the
        /// session given as apartment, and a primary key value.
        /// </summary>
        protected AddressHistory(ObjectDefinition  od, Session  apartment, object pkValue) : base(od, apartment, pkValue) 
        {
        }

        /// <summary>
        /// Standard serialization constructor required by the Serializable attribute; it hands the
        /// stream state to the base class.
        /// </summary>
        protected AddressHistory(SerializationInfo info, StreamingContext context) : base(info, context) 
        {
        }

        /// <summary>
        /// Runs once per type, before first use, and fills the static FieldName fields declared
        /// elsewhere in this partial class.
        /// </summary>
        static AddressHistory()
        {
            AddressIdField = new FieldName("AddressID");
            HouseField = new FieldName("House");
            BlockField = new FieldName("Block");
            FlatField = new FieldName("Flat");
            HouseLetField = new FieldName("HouseLet");
            FlatLetField = new FieldName("FlatLet");
            CityTextField = new FieldName("CityText");
            StreetTextField = new FieldName("StreetText");
            // The stored name DateRegistration differs from the RegistrationDate property and
            // field names; the RegistrationDate getter uses the same stored string, so a rename
            // must change both places.
            RegistrationDateField = new FieldName("DateRegistration");
            // HistoryID is exposed through a CodeValue, not the IdValue used for AddressID, so the
            // two identifiers are read as different value types.
            HistoryIdField = new FieldName("HistoryID");
            CityField = new FieldName("City");
            StreetField = new FieldName("Street");
            ChangeTypeField = new FieldName("ChangeType");
            ChangesetField = new FieldName("Changeset");
        }

        /// <summary>
        /// Factory hook for the base class: it returns an AddressHistory rather than a generic
        /// entity, so that the casts in Load and Find succeed for records built this way.
        /// </summary>
        protected override EntityInstance Create( ObjectDefinition  f, Session  s, object ap) 
        {
            return new AddressHistory( f,  s,  ap);
        }

        /// <summary>
        /// Passes only the current data name to the new instance; no field values are handed over
        /// in this call.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new AddressHistory(EntityHelper.GetDataName(this));
        }

        /**
        * Возвращает структуру AddressID.
        * Идентификатор    
        **/
        public global::Types.IdValue AddressId 
        {
            get
            {
                // The field object itself is cast to IdValue through object, so if the stored
                // field holds another type this getter throws InvalidCastException instead of
                // converting.
                return (global::Types.IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "AddressID");
            }			
        }
        /**
        * Возвращает структуру House.
        * Идентификатор дома       
        **/
        public global::TextTypes.TextValue House 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "House");
            }			
        }
        /**
        * Возвращает структуру Block.
        * Идентификатор корпуса       
        **/
        public global::TextTypes.TextValue Block 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Block");
            }			
        }
        /**
        * Возвращает структуру Flat.
        * Идентификатор квартиры       
        **/
        public global::TextTypes.TextValue Flat 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Flat");
            }			
        }
        /**
        * Возвращает структуру HouseLet.
        * Дом литерный       
        **/
        public global::TextTypes.TextValue HouseLet 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "HouseLet");
            }			
        }
        /**
        * Возвращает структуру FlatLet.
        * Квартира литерная       
        **/
        public global::TextTypes.TextValue FlatLet 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "FlatLet");
            }			
        }
        /**
        * Возвращает структуру CityText.
        * Полное наименование населенного пункта       
        **/
        public global::TextTypes.TextValue CityText 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "CityText");
            }			
        }
        /**
        * Возвращает структуру StreetText.
        * Полное наименование улицы       
        **/
        public global::TextTypes.TextValue StreetText 
        {
            get
            {
                return (global::TextTypes.TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "StreetText");
            }			
        }
        /**
        * Возвращает структуру DateRegistration.
        * Дата изменения       
        **/
        public global::DateTypes.DateValue RegistrationDate 
        {
            get
            {
                // Reads the stored DateRegistration field; as with the other read-only getters, no
                // conversion step is applied.
                return (global::DateTypes.DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateRegistration");
            }			
        }
        /**
        * Возвращает структуру HistoryID.
        * Идентификатор записи истории    
        **/
        public global::CodeTypes.CodeValue HistoryId 
        {
            get
            {
                return (global::CodeTypes.CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "HistoryID");
            }			
        }
        /**
        * Возвращает структуру City.
        * Ссылка     
        **/
        public global::Cities.City City 
        {
            get
            {
                // Reference fields are unwrapped by ValueConverter.ToValue before the cast, unlike
                // the plain fields above, which are cast directly.
                return (global::Cities.City)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "City"));
            }			
            set
            {
                // Writes into the same field object that the getter reads, so a later get sees the
                // assigned City through ValueConverter.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "City"), value);
            }
        }
        /**
        * Возвращает структуру Street.
        * Ссылка     
        **/
        public global::Streets.Street Street 
        {
            get
            {
                return (global::Streets.Street)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Street"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Street"), value);
            }
        }
        /**
        * Возвращает структуру ChangeType.
        * Тип изменения    
        **/
        public global::ChangeTypes.ChangeType ChangeType 
        {
            get
            {
                return (global::ChangeTypes.ChangeType)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeType"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeType"), value);
            }
        }
        /**
        * Возвращает структуру Changeset.
        * Версия загрузки   
        **/
        public global::Changesets.ChangesetValue Changeset 
        {
            get
            {
                // Same read path as City, Street and ChangeType: the looked-up field is converted
                // first and then cast to ChangesetValue.
                return (global::Changesets.ChangesetValue)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Changeset"));
            }			
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Changeset"), value);
            }
        }
        /// <summary>
        /// Создает экземпляр объекта "ADDRESS_HISTORY" и выполняет его загрузку в соответсвии с ключом
        /// </summary>
        /// <param name="f">Исключать удаленные</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "ADDRESS_HISTORY"</returns>
        public static AddressHistory Load(bool f = true, Session s = null)
        {
            // A null session selects the session-less loader; any other session is forwarded so
            // that the record is read for that session.
            if (s == null)
            {
                // The flag f is passed through unchanged. The (object) cast makes any
                // non-AddressHistory result fail with InvalidCastException rather than be
                // accepted.
                return (AddressHistory)(object)EntityFactory.Load("IES.ADDRESS_HISTORY", f);				
            } 
            else 
            {
                // Same data name and flag as the branch above; only the session argument is added.
                return (AddressHistory)(object)EntityLoader.Load(s, "IES.ADDRESS_HISTORY", f);			
            }
        }

        /// <summary>
        /// Создает экземпляр объекта "ADDRESS_HISTORY" и выполняет его загрузку в соответсвии с переданным идентификатором.
        /// </summary>
        /// <param name="f">Идентификатор записи, которую необходимо загрузить в список</param>
        /// <param name="s">Задает подразделение, для которого считывается запись, если запись загружается из разделенного справочника.</param>
        /// <returns>Экземпляр созданного объекта "ADDRESS_HISTORY"</returns>
        public static AddressHistory Find(Object f, Session s = null)
        {
            // Find mirrors Load: a null session goes to EntityCreator, and any other session goes
            // to EntityFinder together with the key f.
            if (s == null)
            {				
                // The key f is typed as Object and is passed through without checks, so its form
                // is whatever the finder accepts.
                return (AddressHistory)(object)EntityCreator.Find("IES.ADDRESS_HISTORY", f);				
            }
            else 
            {
                // The session is passed first, then the data name and the key, the same order
                // EntityLoader.Load uses in Load.
                return (AddressHistory)(object)EntityFinder.Find(s, "IES.ADDRESS_HISTORY", f);				
            }
        }
    }
}
