/*
 * Describes one record of a federal registry dictionary as a GEst data object. All of its columns
 * are reached as typed fields keyed by name in the inherited Fields collection, and it has no
 * reference entries. Instances come from GetInstance through the base class or an Apartment, and
 * the KernelGetObject overrides let the base create objects of this concrete type. Initialize adds
 * one default on top of the base set-up: Actual starts as false.
 */
using System;

using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;

using GEst.Common.Fields;


namespace IXRARIX.Entities
{
    /// <summary>
    /// Serializable, with the matching protected deserialization constructor below.
    /// </summary>
    [Serializable]
    public class F031_ERMO : IESDataObject, IFederalDictionary
    {
        /// <summary>
        /// Key constants for Fields, mostly upper case, unlike F030_MO. Here OKOPF and OKFS are
        /// plain string fields, whereas F030_MO has an okopf reference and an IntField okfs_code.
        /// </summary>
        public const string aF031ErmoID = "F031ErmoID";
        public const string aIDMO = "IDMO";
        public const string aNAM_MOP = "NAM_MOP";
        public const string aNAM_MOK = "NAM_MOK";
        public const string aINN = "INN";
        public const string aKPP = "KPP";
        public const string aOGRN = "OGRN";
        public const string aOID_MO = "OID_MO";
        public const string aOKOPF = "OKOPF";
        public const string aOKFS = "OKFS";
        public const string aADDR_J = "ADDR_J";
        public const string aADDR_J_GAR = "ADDR_J_GAR";
        public const string aOKTMO = "OKTMO";
        public const string aEMAIL = "EMAIL";
        public const string aPHONE = "PHONE";
        public const string aFAX = "FAX";
        public const string aDATEBEG = "DATEBEG";
        public const string aDATEEND = "DATEEND";
        public const string aActual = "Actual";
        public const string aHash = "Hash";

        public const string ObjectDescription = @"Единый реестр медицинских организаций";
        /// <summary>
        /// Entity name for both GetInstance overloads; it must match the literal in the public
        /// constructor.
        /// </summary>
        public const string _Entity = @"IXRARIX.F031_ERMO";

        public F031_ERMO() : base("IXRARIX.F031_ERMO") { }
        protected F031_ERMO(string DataName) : base(DataName) { }
        protected F031_ERMO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected F031_ERMO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Factory overrides that return F031_ERMO, so the base materializes this concrete type
        /// either for a description, apartment and key, or for the current DataName.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new F031_ERMO(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new F031_ERMO(DataName);
        }

        /// <summary>
        /// Properties return the field objects, with values read and set through .Value. If a field
        /// of another type is registered under a key, the cast throws InvalidCastException.
        /// </summary>
        public GuidField F031ErmoID { get { return (GuidField)Fields[aF031ErmoID]; } }
        public StringField IDMO { get { return (StringField)Fields[aIDMO]; } }
        public StringField NAM_MOP { get { return (StringField)Fields[aNAM_MOP]; } }
        public StringField NAM_MOK { get { return (StringField)Fields[aNAM_MOK]; } }
        public StringField INN { get { return (StringField)Fields[aINN]; } }
        public StringField KPP { get { return (StringField)Fields[aKPP]; } }
        public StringField OGRN { get { return (StringField)Fields[aOGRN]; } }
        public StringField OID_MO { get { return (StringField)Fields[aOID_MO]; } }
        public StringField OKOPF { get { return (StringField)Fields[aOKOPF]; } }
        public StringField OKFS { get { return (StringField)Fields[aOKFS]; } }
        public StringField ADDR_J { get { return (StringField)Fields[aADDR_J]; } }
        public StringField ADDR_J_GAR { get { return (StringField)Fields[aADDR_J_GAR]; } }
        public StringField OKTMO { get { return (StringField)Fields[aOKTMO]; } }
        public StringField EMAIL { get { return (StringField)Fields[aEMAIL]; } }
        public StringField PHONE { get { return (StringField)Fields[aPHONE]; } }
        public StringField FAX { get { return (StringField)Fields[aFAX]; } }
        public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }
        public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }
        /// <summary>
        /// Actual is the only BoolField, and Initialize gives it its starting value.
        /// </summary>
        public BoolField Actual { get { return (BoolField)Fields[aActual]; } }
        public StringField Hash { get { return (StringField)Fields[aHash]; } }

        /// <summary>
        /// With no apartment the static base lookup is used; otherwise the apartment's is used.
        /// GetInstance() with no arguments binds here with isNew = true.
        /// </summary>
        public static F031_ERMO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (F031_ERMO)GetInstance(_Entity, isNew);
            else
                return (F031_ERMO)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Primary-key lookup routed the same way. A bool argument picks the isNew overload
        /// instead, because an identity conversion beats boxing to object.
        /// </summary>
        public static F031_ERMO GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (F031_ERMO)GetInstance(_Entity, primaryKey);
            else
                return (F031_ERMO)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// base.Initialize() runs first, so the false default is applied after the base's own
        /// set-up and cannot be replaced by it. A record therefore starts non-actual until code
        /// sets Actual.Value to true.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            Actual.Value = false;
        }

        /// <summary>
        /// StepString copies of the key constants, created once per type with identical text; a
        /// renamed column must change in both lists.
        /// </summary>
        public static readonly StepString siaF031ErmoID = new StepString(@"F031ErmoID");
        public static readonly StepString siaIDMO = new StepString(@"IDMO");
        public static readonly StepString siaNAM_MOP = new StepString(@"NAM_MOP");
        public static readonly StepString siaNAM_MOK = new StepString(@"NAM_MOK");
        public static readonly StepString siaINN = new StepString(@"INN");
        public static readonly StepString siaKPP = new StepString(@"KPP");
        public static readonly StepString siaOGRN = new StepString(@"OGRN");
        public static readonly StepString siaOID_MO = new StepString(@"OID_MO");
        public static readonly StepString siaOKOPF = new StepString(@"OKOPF");
        public static readonly StepString siaOKFS = new StepString(@"OKFS");
        public static readonly StepString siaADDR_J = new StepString(@"ADDR_J");
        public static readonly StepString siaADDR_J_GAR = new StepString(@"ADDR_J_GAR");
        public static readonly StepString siaOKTMO = new StepString(@"OKTMO");
        public static readonly StepString siaEMAIL = new StepString(@"EMAIL");
        public static readonly StepString siaPHONE = new StepString(@"PHONE");
        public static readonly StepString siaFAX = new StepString(@"FAX");
        public static readonly StepString siaDATEBEG = new StepString(@"DATEBEG");
        public static readonly StepString siaDATEEND = new StepString(@"DATEEND");
        public static readonly StepString siaActual = new StepString(@"Actual");
        public static readonly StepString siaHash = new StepString(@"Hash");
    }
}
