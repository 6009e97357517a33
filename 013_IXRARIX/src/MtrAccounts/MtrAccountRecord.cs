/*
 * Extends BillingStatement with the fields of a record stored under the data name "IES.MTR_SCHET":
 * two OKATO text codes, a registration date and a link to a SchetProtocol. Plain fields are read
 * by name through FieldAccessor. The two TerritorialFundRecord links, inbound and outbound, go
 * through RelationAccessor with the FieldName objects built in the static constructor. Open2 and
 * OpenByKey2 pick a session-less or a session-bound loader, and the overridden creation hooks keep
 * instances typed as MtrAccountRecord.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Data2;
using DateTypes;
using Domain;
using EntityModels;
using FieldNames;
using MedicalBilling;
using Runtime2;
using SchetProtocols;
using TextTypes;
using Tfoms.Reporting;

namespace MtrAccounts
{
    [Serializable]
    public partial class MtrAccountRecord : BillingStatement
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MtrAccountRecord class.
        /// </summary>
        public MtrAccountRecord() : base("IES.MTR_SCHET") {}

        /// <summary>
        /// Initializes a new instance of the MtrAccountRecord class.
        /// </summary>
        protected MtrAccountRecord(string DataName) : base (DataName)
        {}

        /// <summary>
        /// Initializes a new instance of the MtrAccountRecord class.
        /// </summary>
        protected MtrAccountRecord(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue)
        {}

        /// <summary>
        /// Initializes a new instance of the MtrAccountRecord class.
        /// </summary>
        protected MtrAccountRecord(SerializationInfo info, StreamingContext context) : base (info, context)
        {}

        /// <summary>
        /// Overrides the base creation hook so records built from a definition, session and key
        /// come back as MtrAccountRecord; CorrectedMtrAccountRecord overrides it again for its own
        /// type.
        /// </summary>
        protected override EntityInstance CreateRecord(ObjectDefinition od, Session f, object ap) 
        {
            return new MtrAccountRecord(od, f, ap); 
        }

        /// <summary>
        /// Uses the data name EntityHelper reports for this instance, so a copy of a subclass keeps
        /// that subclass's data name instead of "IES.MTR_SCHET".
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new MtrAccountRecord(EntityHelper.GetDataName(this));
        }
        #endregion Constructors

        public TextValue CodeOkato
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "C_OKATO1");
            }
        }

        public TextValue OkatoOms
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OKATO_OMS");
            }
        }

        public DateValue RegistrationDate
        {
            get
            {
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RegistrationDateGIS");
            }
        }

        /// <summary>
        /// Reads and writes the "MtrSchetProtocol" column; the getter converts the stored field
        /// into an entity, and the setter stores the reference in the same field.
        /// </summary>
        public SchetProtocol Protocol
        {
            get
            {
                return (SchetProtocol)ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetProtocol"));
            }
            set
            {
                ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetProtocol"), value);
            }
        }

        /// <summary>
        /// Opens the default instance of the entity.
        /// </summary>
        public static MtrAccountRecord Open2(bool f = true, Session s = null) 
        {
            // A null session opens through EntityFactory with only the data name and the flag;
            // otherwise EntityLoader opens the record within the given session.
            if(s == null)
            {
                return (MtrAccountRecord)EntityFactory.Open("IES.MTR_SCHET", f); 
            }
            
            return (MtrAccountRecord)EntityLoader.Open(s, "IES.MTR_SCHET", f); 
        }

        /// <summary>
        /// Opens a persistent instance of the entity by its key.
        /// </summary>
        public static MtrAccountRecord OpenByKey2(object f, Session s = null) 
        {
            // A null session sends the key to EntityCreator, and a given session sends it to
            // EntityFinder; a null result stays null through the cast.
            if(s == null)
            {
                return (MtrAccountRecord)EntityCreator.OpenByKey("IES.MTR_SCHET", f); 
            }

            return (MtrAccountRecord)EntityFinder.OpenByKey(s, "IES.MTR_SCHET", f); 
        }

        /// <summary>
        /// Unlike the field-based properties, this resolves a relation by its FieldName,
        /// F_TFOMS_IN, and casts the related object to TerritorialFundRecord.
        /// </summary>
        public TerritorialFundRecord TfomsIn
        {
            get
            {
                return (TerritorialFundRecord)RelationAccessor.GetRelation(this, F_TFOMS_IN);
            }
        }

        /// <summary>
        /// Mirrors TfomsIn through the relation F_TFOMS_OUT; the two differ only in the relation
        /// name.
        /// </summary>
        public TerritorialFundRecord TfomsOut
        {
            get
            {
                return (TerritorialFundRecord)RelationAccessor.GetRelation(this, F_TFOMS_OUT);
            }
        }

        /// <summary>
        /// Builds the FieldName objects once per type; TfomsIn and TfomsOut depend on F_TFOMS_IN
        /// and F_TFOMS_OUT being set here before use.
        /// </summary>
        static MtrAccountRecord()
        {
            F_C_OKATO1 = new FieldName("C_OKATO1");
            F_OKATO_OMS = new FieldName("OKATO_OMS");
            F_RegistrationDateGIS = new FieldName("RegistrationDateGIS");
            F_TFOMS_IN = new FieldName("TFOMS_IN");
            F_TFOMS_OUT = new FieldName("TFOMS_OUT");
            F_FomsPayment = new FieldName("FomsPayment");
            F_MtrSchetProtocol = new FieldName("MtrSchetProtocol");
        }
    }
}
