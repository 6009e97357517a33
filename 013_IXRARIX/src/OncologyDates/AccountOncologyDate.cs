/*
 * Maps a record stored under the data name "IES.SCHET_USL_ONK_LEK_PR_DATE" that holds one
 * injection date and a reference to a CaseOncologyDrugRecord. Each property looks its column up by
 * name in the instance's field collection. Open and OpenByKey choose a loader depending on whether
 * a session is supplied.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Claims.OncologyDrugs;
using Common.Data;
using Data2;
using DateTypes;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace OncologyDates
{
    [Serializable]
    public partial class AccountOncologyDate : PersistentObjectBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AccountOncologyDate class.
        /// </summary>
        public AccountOncologyDate() : base("IES.SCHET_USL_ONK_LEK_PR_DATE") {}

        /// <summary>
        /// Initializes a new instance of the AccountOncologyDate class.
        /// </summary>
        protected AccountOncologyDate(string DataName) : base (DataName)
        {}

        /// <summary>
        /// Initializes a new instance of the AccountOncologyDate class.
        /// </summary>
        protected AccountOncologyDate(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue)
        {}

        /// <summary>
        /// Initializes a new instance of the AccountOncologyDate class.
        /// </summary>
        protected AccountOncologyDate(SerializationInfo info, StreamingContext context) : base (info, context)
        {}

        /// <summary>
        /// Returns this type for objects created from a definition, session and key, so they are
        /// not plain EntityInstance objects.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition od, Session f, object ap) 
        {
            return new AccountOncologyDate(od, f, ap); 
        }

        /// <summary>
        /// Takes the data name from EntityHelper for this instance instead of repeating the fixed
        /// string.
        /// </summary>
        protected override EntityInstance CreateEmpty()
        {
            return new AccountOncologyDate(EntityHelper.GetDataName(this));
        }
        #endregion Constructors

        /// <summary>
        /// Read-only: each access fetches the field collection again and casts the
        /// "SchetUslOnkLekPrDateID" entry; an entry of another type throws InvalidCastException.
        /// </summary>
        public IdValue Id
        {
            get
            {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnkLekPrDateID");
            }
        }

        public DateValue InjectionDate
        {
            get
            {
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_INJ");
            }
        }

        /// <summary>
        /// The getter and the setter both target "SchetUslOnkLekPr": reads convert the field into
        /// an entity, and writes store the reference in that field.
        /// </summary>
        public CaseOncologyDrugRecord Account
        {
            get
            {
                return (CaseOncologyDrugRecord)ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnkLekPr"));
            }
            set
            {
                ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnkLekPr"), value);
            }
        }

        /// <summary>
        /// Opens the default instance of the entity.
        /// </summary>
        public static AccountOncologyDate Open(bool f = true, Session s = null) 
        {
            // Without a session, EntityFactory opens the entity from the data name and the flag;
            // with one, EntityLoader opens it inside that session.
            if(s == null)
            {
                return (AccountOncologyDate)EntityFactory.Open("IES.SCHET_USL_ONK_LEK_PR_DATE", f); 
            }
            
            return (AccountOncologyDate)EntityLoader.Open(s, "IES.SCHET_USL_ONK_LEK_PR_DATE", f); 
        }

        /// <summary>
        /// Opens a persistent instance of the entity by its key.
        /// </summary>
        public static AccountOncologyDate OpenByKey(object f, Session s = null) 
        {
            // A null session passes the key to EntityCreator; otherwise EntityFinder looks it up
            // in the session. A null result stays null through the cast.
            if(s == null)
            {
                return (AccountOncologyDate)EntityCreator.OpenByKey("IES.SCHET_USL_ONK_LEK_PR_DATE", f); 
            }

            return (AccountOncologyDate)EntityFinder.OpenByKey(s, "IES.SCHET_USL_ONK_LEK_PR_DATE", f); 
        }

        /// <summary>
        /// Creates one FieldName per column once per type; the properties still pass raw strings,
        /// so a column rename must change both places.
        /// </summary>
        static AccountOncologyDate()
        {
            F_SchetUslOnkLekPrDateID = new FieldName("SchetUslOnkLekPrDateID");
            F_DATE_INJ = new FieldName("DATE_INJ");
            F_SchetUslOnkLekPr = new FieldName("SchetUslOnkLekPr");
        }
    }
}
