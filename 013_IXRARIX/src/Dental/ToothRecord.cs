/*
 * Maps a record stored under the data name "IES.TOOTH" onto typed properties: an id, a tooth
 * number, a deletion date, a code, a CODE_MO value and references to a Person and an AccountCase.
 * Every property looks its column up by name in the instance's field collection through
 * FieldAccessor and casts the result. The two reference properties also convert through
 * ValueConverter on read and ValueWriter on write. The static Open and OpenByKey helpers pick a
 * session-less or a session-bound loader.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CodeTypes;
using Common.Data;
using Data2;
using DateTypes;
using Domain;
using EntityModels;
using FieldNames;
using Insurance.Claims;
using Insurance.Persons;
using Runtime2;
using TextTypes;
using Types;

namespace Dental
{
    [Serializable]
    public partial class ToothRecord : PersistentObjectBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ToothRecord class.
        /// </summary>
        public ToothRecord() : base("IES.TOOTH") {}

        /// <summary>
        /// Initializes a new instance of the ToothRecord class.
        /// </summary>
        protected ToothRecord(string DataName) : base (DataName)
        {}

        /// <summary>
        /// Initializes a new instance of the ToothRecord class.
        /// </summary>
        protected ToothRecord(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue)
        {}

        /// <summary>
        /// Initializes a new instance of the ToothRecord class.
        /// </summary>
        protected ToothRecord(SerializationInfo info, StreamingContext context) : base (info, context)
        {}

        /// <summary>
        /// Returns a ToothRecord for the given definition, session and key, so objects created
        /// through this hook keep this type rather than a plain EntityInstance.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition od, Session f, object ap) 
        {
            return new ToothRecord(od, f, ap); 
        }

        /// <summary>
        /// Builds the empty instance from the data name EntityHelper reports for this object, not
        /// the fixed "IES.TOOTH", so it keeps the current instance's data name.
        /// </summary>
        protected override EntityInstance CreateEmpty()
        {
            return new ToothRecord(EntityHelper.GetDataName(this));
        }
        #endregion Constructors

        /// <summary>
        /// Each access fetches the field collection again and casts the "ToothID" entry; an entry
        /// of another type throws InvalidCastException here.
        /// </summary>
        public IdValue Id
        {
            get
            {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ToothID");
            }
        }

        public CodeValue Number
        {
            get
            {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NumberTooth");
            }
        }

        public DateValue DeleteDate
        {
            get
            {
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateDelete");
            }
        }

        public TextValue Code
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
            }
        }

        public CodeValue MoCode
        {
            get
            {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CODE_MO");
            }
        }

        /// <summary>
        /// The getter and the setter must name the same column, "People". The getter turns the
        /// stored field into an entity, and the setter writes the reference back into that field.
        /// </summary>
        public Person Person
        {
            get
            {
                return (Person)ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "People"));
            }
            set
            {
                ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "People"), value);
            }
        }

        public AccountCase CaseAccount
        {
            get
            {
                return (AccountCase)ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
            }
            set
            {
                ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }

        /// <summary>
        /// Opens the default instance of the entity.
        /// </summary>
        public static ToothRecord Open(bool f = true, Session s = null) 
        {
            // With no session, the entity opens through EntityFactory with only the data name and
            // the flag; a given session routes the call through EntityLoader instead.
            if(s == null)
            {
                return (ToothRecord)EntityFactory.Open("IES.TOOTH", f); 
            }
            
            return (ToothRecord)EntityLoader.Open(s, "IES.TOOTH", f); 
        }

        /// <summary>
        /// Opens a persistent instance of the entity by its key.
        /// </summary>
        public static ToothRecord OpenByKey(object f, Session s = null) 
        {
            // A null session sends the key to EntityCreator; otherwise EntityFinder resolves it
            // within that session. A null result passes through the cast as null.
            if(s == null)
            {
                return (ToothRecord)EntityCreator.OpenByKey("IES.TOOTH", f); 
            }

            return (ToothRecord)EntityFinder.OpenByKey(s, "IES.TOOTH", f); 
        }

        /// <summary>
        /// Builds one FieldName per column, once per type before first use. The getters still pass
        /// raw strings, so renaming a column means changing both places.
        /// </summary>
        static ToothRecord()
        {
            F_ToothID = new FieldName("ToothID");
            F_NumberTooth = new FieldName("NumberTooth");
            F_DateDelete = new FieldName("DateDelete");
            F_Code = new FieldName("Code");
            F_CODE_MO = new FieldName("CODE_MO");
            F_People = new FieldName("People");
            F_SchetSluch = new FieldName("SchetSluch");
        }
    }
}
