/*
 * Maps a record stored under the data name "IES.TARIFF_KOEF_DATA": an id, a money-typed
 * coefficient, a text coefficient type and references to an AccountCase and an AccountServiceItem.
 * Every property looks its column up by name through FieldAccessor and casts it. The two reference
 * properties convert through ValueConverter on read and ValueWriter on write. The static helpers
 * open records with or without a session.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Billing3;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Insurance.Claims;
using MoneyTypes;
using Runtime2;
using TextTypes;
using Types;

namespace Tariffs
{
    [Serializable]
    public partial class TariffCoefficientData : PersistentObjectBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TariffCoefficientData class.
        /// </summary>
        public TariffCoefficientData() : base("IES.TARIFF_KOEF_DATA") {}

        /// <summary>
        /// Initializes a new instance of the TariffCoefficientData class.
        /// </summary>
        protected TariffCoefficientData(string DataName) : base (DataName)
        {}

        /// <summary>
        /// Initializes a new instance of the TariffCoefficientData class.
        /// </summary>
        protected TariffCoefficientData(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue)
        {}

        /// <summary>
        /// Initializes a new instance of the TariffCoefficientData class.
        /// </summary>
        protected TariffCoefficientData(SerializationInfo info, StreamingContext context) : base (info, context)
        {}

        /// <summary>
        /// Keeps instances created from a definition, session and key typed as
        /// TariffCoefficientData.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition od, Session f, object ap) 
        {
            return new TariffCoefficientData(od, f, ap); 
        }

        /// <summary>
        /// Takes the data name from EntityHelper for this instance rather than the fixed string, so
        /// the empty instance matches the one it came from.
        /// </summary>
        protected override EntityInstance CreateEmpty()
        {
            return new TariffCoefficientData(EntityHelper.GetDataName(this));
        }
        #endregion Constructors

        public IdValue Id
        {
            get
            {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffKoefDataID");
            }
        }

        /// <summary>
        /// The "KOEF" column is read as a MoneyValue and has no setter here; each access fetches
        /// the field collection again before casting.
        /// </summary>
        public MoneyValue Coefficient
        {
            get
            {
                return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOEF");
            }
        }

        public TextValue CoefficientType
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "KOEF_TYPE");
            }
        }

        /// <summary>
        /// Reads and writes "SchetSluch", the same column name ToothRecord uses for its CaseAccount
        /// property; the getter and the setter must keep naming the same column.
        /// </summary>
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
        /// Follows the same pattern on "SchetUsl". A record carries this link and CaseAccount as
        /// two separate columns, each read and written on its own.
        /// </summary>
        public AccountServiceItem ServiceAccount
        {
            get
            {
                return (AccountServiceItem)ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUsl"));
            }
            set
            {
                ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUsl"), value);
            }
        }

        /// <summary>
        /// Opens the default instance of the entity.
        /// </summary>
        public static TariffCoefficientData Open(bool f = true, Session s = null) 
        {
            // A null session opens through EntityFactory from the data name and the flag; a given
            // session routes through EntityLoader.
            if(s == null)
            {
                return (TariffCoefficientData)EntityFactory.Open("IES.TARIFF_KOEF_DATA", f); 
            }
            
            return (TariffCoefficientData)EntityLoader.Open(s, "IES.TARIFF_KOEF_DATA", f); 
        }

        /// <summary>
        /// Opens a persistent instance of the entity by its key.
        /// </summary>
        public static TariffCoefficientData OpenByKey(object f, Session s = null) 
        {
            // A null session sends the key to EntityCreator, and otherwise EntityFinder resolves
            // it in the session; a null result stays null through the cast.
            if(s == null)
            {
                return (TariffCoefficientData)EntityCreator.OpenByKey("IES.TARIFF_KOEF_DATA", f); 
            }

            return (TariffCoefficientData)EntityFinder.OpenByKey(s, "IES.TARIFF_KOEF_DATA", f); 
        }

        /// <summary>
        /// Builds the FieldName objects once per type before first use; the getters use raw
        /// strings, so a rename must change both places.
        /// </summary>
        static TariffCoefficientData()
        {
            F_TariffKoefDataID = new FieldName("TariffKoefDataID");
            F_KOEF = new FieldName("KOEF");
            F_KOEF_TYPE = new FieldName("KOEF_TYPE");
            F_SchetSluch = new FieldName("SchetSluch");
            F_SchetUsl = new FieldName("SchetUsl");
        }
    }
}
