/*
 * Wraps a persistent record named "IXRARIX.INSURED_CONTACT" that holds a contact entry linked to
 * an insured person. Each accessor gets the entity's record, looks up a column by its string name
 * and casts the field to a typed value. Only ContactType and Insured have setters. The static
 * factories create or load an instance, either with no session or inside a given Session. A static
 * constructor builds one FieldName descriptor per column.
 */
using Common.Data;
using Data2;
using DataValues;
using Dictionaries.Contacts;
using Domain;
using EntityModels;
using FieldNames;
using Insured;
using Runtime2;
using Types;

namespace InsuredContacts
{
    /// <summary>
    /// Persistent entity class <b>InsuredContact</b>
    /// </summary>
    [global::System.Serializable]
    public class InsuredContact : PersistentObjectBase
    {
        /// <summary>
        /// Binds a new instance to the fixed data name; CreateNew and LoadByKey use the same
        /// literal, so all three must change together.
        /// </summary>
        public InsuredContact()
            : base("IXRARIX.INSURED_CONTACT")
        {
        }
        
        protected InsuredContact(string DataName)
            : base(DataName)
        {
        }
        
        /// <summary>
        /// Used by CreateEntity so the base class can create instances that are tied to a session
        /// and a primary key.
        /// </summary>
        protected InsuredContact(ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor, required because the class is marked Serializable.
        /// </summary>
        protected InsuredContact(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityInstance CreateEntity(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new InsuredContact(od, apartment, pkValue);
        }

        /// <summary>
        /// The copy takes the data name of this instance, not the fixed literal, so a copy keeps
        /// whatever name the original was created with.
        /// </summary>
        protected override EntityInstance CreateCopy()
		{
		    return new InsuredContact(EntityHelper.GetDataName(this));
		}
        


        #region Columns properties
        public IdValue GetInsuredContactId()
        {
            // The string "InsuredContactID" must match the name given to _InsuredContactID in the
            // static constructor, or the two will refer to different fields.
            return (IdValue)(object)FieldAccessor.GetField(EntityAccess.GetRecord(this), "InsuredContactID");
        }
        
        public TextValue GetContact()
        {
            return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetRecord(this), "Contact");
        }
        
        public TextValue GetCorrectNumber()
        {
            return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetRecord(this), "CorrectNumber");
        }
        
        public ContactType GetContactType()
        {
            // Enum and entity columns pass through ValueConverter.ToValue before the cast, while
            // the text and id getters cast the raw field directly.
            return (ContactType)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ContactType"));
        }
        
        public void SetContactType(ContactType value)
        {
            // Writes through the same field lookup that GetContactType reads, so a value set here
            // is what the getter returns next.
            ValueWriter.Write(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ContactType"), value);
        }
        
        public InsuredPerson GetInsured()
        {
            return (InsuredPerson)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Insured"));
        }
        
        public void SetInsured(InsuredPerson value)
        {
            ValueWriter.Write(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Insured"), value);
        }
        
        #endregion
        
		/// <summary>
		/// Retrieve a <b>InsuredContact</b> entity.
		/// </summary>
        public static InsuredContact CreateNew(bool fresh = true, Session ns = null)
        {
            // With no session, EntityFactory creates the instance on its own; with a session,
            // EntityLoader loads it within that session. In both cases the fresh flag is passed
            // through.
            return ns == null
                ? (InsuredContact)(object)EntityFactory.Create("IXRARIX.INSURED_CONTACT", fresh)
                : (InsuredContact)(object)EntityLoader.Load(ns, "IXRARIX.INSURED_CONTACT", fresh);
        }
        
		/// <summary>
		/// Retrieve a <b>InsuredContact</b> entity by primary key
		/// </summary>
        public static InsuredContact LoadByKey(object pkValue, Session ns = null)
        {
            // Uses the same split as CreateNew: EntityCreator builds by key when there is no
            // session, and EntityFinder looks the key up inside the given session.
            return ns == null
                ? (InsuredContact)(object)EntityCreator.Create("IXRARIX.INSURED_CONTACT", pkValue)
                : (InsuredContact)(object)EntityFinder.Find(ns, "IXRARIX.INSURED_CONTACT", pkValue);
        }

        static InsuredContact()
        {
            _InsuredContactID = new FieldName("InsuredContactID");
            _Contact = new FieldName("Contact");
            _CorrectNumber = new FieldName("CorrectNumber");
            _ContactType = new FieldName("ContactType");
            _Insured = new FieldName("Insured");
        }


        /// <summary>
        /// <b>Insured contact id</b> 속성에 대한 property descriptor
        /// </summary>
        public static readonly FieldName _InsuredContactID;
        
        /// <summary>
        /// <b>Contact</b> 속성에 대한 property descriptor
        /// </summary>
        public static readonly FieldName _Contact;
        
        /// <summary>
        /// <b>correctNumber</b> 속성에 대한 property descriptor
        /// </summary>
        public static readonly FieldName _CorrectNumber;
        
        /// <summary>
        /// <b>Insured contact type</b> 속성에 대한 property descriptor
        /// </summary>
        public static readonly FieldName _ContactType;
        
        /// <summary>
        /// <b>Insured</b> 속성에 대한 property descriptor
        /// </summary>
        public static readonly FieldName _Insured;
    }
}
