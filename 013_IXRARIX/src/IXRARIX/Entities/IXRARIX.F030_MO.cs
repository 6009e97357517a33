/*
 * Describes one record of a federal dictionary as a GEst data object. Each column is reached
 * through a typed field, looked up by name in the inherited Fields collection. Two further entries
 * hold references to F003_MO and O005_OKOPF objects. Instances come from GetInstance, through
 * either the base class or a given Apartment, and the KernelGetObject overrides let the base
 * create objects of this concrete type. Parallel sets of string constants and StepString values
 * carry the same column names for code that addresses fields by name.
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
    /// Marked serializable; the protected (SerializationInfo, StreamingContext) constructor below
    /// is the matching deserialization entry point.
    /// </summary>
    [Serializable]
    public class F030_MO : IESDataObject, IFederalDictionary
    {
        /// <summary>
        /// Each a-prefixed constant is the key under which a column's field is stored in Fields,
        /// and the typed properties below index with it. The constant's text must therefore match
        /// the schema's field name exactly; for example, aKPP is "KPP" while aOgrn is "Ogrn".
        /// </summary>
        public const string aF030MoID = "F030MoID";
        public const string aoktmo_code = "oktmo_code";
        public const string auniq_code = "uniq_code";
        public const string areg_code = "reg_code";
        public const string anam_mop = "nam_mop";
        public const string anam_mok = "nam_mok";
        public const string ainn = "inn";
        public const string aKPP = "KPP";
        public const string aOgrn = "Ogrn";
        public const string afrmo_oid = "frmo_oid";
        public const string ais_osp = "is_osp";
        public const string aactivity_type = "activity_type";
        public const string aokopf_name = "okopf_name";
        public const string aokfs_code = "okfs_code";
        public const string aokfs_name = "okfs_name";
        public const string afounder = "founder";
        public const string aaddr_j = "addr_j";
        public const string aaddress_guid = "address_guid";
        public const string aphone1 = "phone1";
        public const string ae_mail1 = "e_mail1";
        public const string apodr_address = "podr_address";
        public const string apodr_address_guid = "podr_address_guid";
        public const string apodr_uniq_code = "podr_uniq_code";
        public const string apodr_reg_code = "podr_reg_code";
        public const string apodr_full_name = "podr_full_name";
        public const string apodr_frmo_oid = "podr_frmo_oid";
        public const string apodr_vid = "podr_vid";
        public const string apodr_usl = "podr_usl";
        public const string apodr_prof = "podr_prof";
        public const string apodr_phone_number = "podr_phone_number";
        public const string ad_begin = "d_begin";
        public const string ad_end = "d_end";
        public const string aout_reason = "out_reason";

        public const string ObjectDescription = @"F030 новая редакция F003";
        /// <summary>
        /// Entity name passed to every GetInstance lookup. It must stay identical to the literal in
        /// the public constructor, or objects built directly and objects fetched by name would name
        /// different entities.
        /// </summary>
        public const string _Entity = @"IXRARIX.F030_MO";

        public F030_MO() : base("IXRARIX.F030_MO") { }
        /// <summary>
        /// Keeps a caller-chosen data name; KernelGetObject() uses it to build a fresh object with
        /// the same DataName as the current one.
        /// </summary>
        protected F030_MO(string DataName) : base(DataName) { }
        /// <summary>
        /// Used by KernelGetObject(od, apartment, pkValue) to build an object for a given
        /// description, apartment and primary key value.
        /// </summary>
        protected F030_MO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Deserialization constructor; it only forwards to the base, so all field state is
        /// restored there.
        /// </summary>
        protected F030_MO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Factory override that returns this concrete type, so the base materializes an F030_MO
        /// rather than a plain base object for a description, apartment and key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new F030_MO(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new F030_MO(DataName);
        }

        /// <summary>
        /// Each property returns the field object itself, not its value, so values are read and
        /// assigned through .Value. The explicit cast throws InvalidCastException if the field
        /// registered under the key has another type, for example if okfs_code were not an
        /// IntField.
        /// </summary>
        public GuidField F030MoID { get { return (GuidField)Fields[aF030MoID]; } }
        public StringField oktmo_code { get { return (StringField)Fields[aoktmo_code]; } }
        public StringField uniq_code { get { return (StringField)Fields[auniq_code]; } }
        public StringField reg_code { get { return (StringField)Fields[areg_code]; } }
        public StringField nam_mop { get { return (StringField)Fields[anam_mop]; } }
        public StringField nam_mok { get { return (StringField)Fields[anam_mok]; } }
        public StringField inn { get { return (StringField)Fields[ainn]; } }
        public StringField KPP { get { return (StringField)Fields[aKPP]; } }
        public StringField Ogrn { get { return (StringField)Fields[aOgrn]; } }
        public StringField frmo_oid { get { return (StringField)Fields[afrmo_oid]; } }
        public BoolField is_osp { get { return (BoolField)Fields[ais_osp]; } }
        public StringField activity_type { get { return (StringField)Fields[aactivity_type]; } }
        public StringField okopf_name { get { return (StringField)Fields[aokopf_name]; } }
        public IntField okfs_code { get { return (IntField)Fields[aokfs_code]; } }
        public StringField okfs_name { get { return (StringField)Fields[aokfs_name]; } }
        public StringField founder { get { return (StringField)Fields[afounder]; } }
        public StringField addr_j { get { return (StringField)Fields[aaddr_j]; } }
        public GuidField address_guid { get { return (GuidField)Fields[aaddress_guid]; } }
        public StringField phone1 { get { return (StringField)Fields[aphone1]; } }
        public StringField e_mail1 { get { return (StringField)Fields[ae_mail1]; } }
        public StringField podr_address { get { return (StringField)Fields[apodr_address]; } }
        public StringField podr_address_guid { get { return (StringField)Fields[apodr_address_guid]; } }
        public StringField podr_uniq_code { get { return (StringField)Fields[apodr_uniq_code]; } }
        public StringField podr_reg_code { get { return (StringField)Fields[apodr_reg_code]; } }
        public StringField podr_full_name { get { return (StringField)Fields[apodr_full_name]; } }
        public StringField podr_frmo_oid { get { return (StringField)Fields[apodr_frmo_oid]; } }
        public StringField podr_vid { get { return (StringField)Fields[apodr_vid]; } }
        public StringField podr_usl { get { return (StringField)Fields[apodr_usl]; } }
        public StringField podr_prof { get { return (StringField)Fields[apodr_prof]; } }
        public StringField podr_phone_number { get { return (StringField)Fields[apodr_phone_number]; } }
        public DateTimeField d_begin { get { return (DateTimeField)Fields[ad_begin]; } }
        public DateTimeField d_end { get { return (DateTimeField)Fields[ad_end]; } }
        public StringField out_reason { get { return (StringField)Fields[aout_reason]; } }

        /// <summary>
        /// Creates or fetches an instance by entity name. With no apartment the static base lookup
        /// is used; otherwise the apartment's own lookup is used. GetInstance() with no arguments
        /// binds here with isNew = true, because the primaryKey overload has no default for its
        /// first parameter. If the lookup returns an object that is not an F030_MO, the cast throws
        /// InvalidCastException.
        /// </summary>
        public static F030_MO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (F030_MO)GetInstance(_Entity, isNew);
            else
                return (F030_MO)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Looks an instance up by primary key, routed the same way as the isNew overload. A bool
        /// argument never reaches this overload: GetInstance(false) binds to the bool one, because
        /// an identity conversion beats boxing to object.
        /// </summary>
        public static F030_MO GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (F030_MO)GetInstance(_Entity, primaryKey);
            else
                return (F030_MO)apartment.GetInstance(_Entity, primaryKey);
        }


        /// <summary>
        /// Keys of the two reference entries. Unlike the a-prefixed keys, their properties expose
        /// the referenced object rather than the field.
        /// </summary>
        public const string pmcod = "mcod";
        public const string pokopf = "okopf";

        /// <summary>
        /// The getter casts Fields[pmcod].Value, so a null Value yields null and an object of
        /// another type throws InvalidCastException. The setter writes straight to Value with no
        /// check of its own; okopf below works the same way.
        /// </summary>
        public F003_MO mcod { get { return (F003_MO)Fields[pmcod].Value; } set { Fields[pmcod].Value = value; } }
        public O005_OKOPF okopf { get { return (O005_OKOPF)Fields[pokopf].Value; } set { Fields[pokopf].Value = value; } }


        /// <summary>
        /// StepString counterparts of the a-prefixed constants, built once at type initialization
        /// with the same column names; a renamed column has to change here too.
        /// </summary>
        public static readonly StepString siaF030MoID = new StepString(@"F030MoID");
        public static readonly StepString siaoktmo_code = new StepString(@"oktmo_code");
        public static readonly StepString siauniq_code = new StepString(@"uniq_code");
        public static readonly StepString siareg_code = new StepString(@"reg_code");
        public static readonly StepString sianam_mop = new StepString(@"nam_mop");
        public static readonly StepString sianam_mok = new StepString(@"nam_mok");
        public static readonly StepString siainn = new StepString(@"inn");
        public static readonly StepString siaKPP = new StepString(@"KPP");
        public static readonly StepString siaOgrn = new StepString(@"Ogrn");
        public static readonly StepString siafrmo_oid = new StepString(@"frmo_oid");
        public static readonly StepString siais_osp = new StepString(@"is_osp");
        public static readonly StepString siaactivity_type = new StepString(@"activity_type");
        public static readonly StepString siaokopf_name = new StepString(@"okopf_name");
        public static readonly StepString siaokfs_code = new StepString(@"okfs_code");
        public static readonly StepString siaokfs_name = new StepString(@"okfs_name");
        public static readonly StepString siafounder = new StepString(@"founder");
        public static readonly StepString siaaddr_j = new StepString(@"addr_j");
        public static readonly StepString siaaddress_guid = new StepString(@"address_guid");
        public static readonly StepString siaphone1 = new StepString(@"phone1");
        public static readonly StepString siae_mail1 = new StepString(@"e_mail1");
        public static readonly StepString siapodr_address = new StepString(@"podr_address");
        public static readonly StepString siapodr_address_guid = new StepString(@"podr_address_guid");
        public static readonly StepString siapodr_uniq_code = new StepString(@"podr_uniq_code");
        public static readonly StepString siapodr_reg_code = new StepString(@"podr_reg_code");
        public static readonly StepString siapodr_full_name = new StepString(@"podr_full_name");
        public static readonly StepString siapodr_frmo_oid = new StepString(@"podr_frmo_oid");
        public static readonly StepString siapodr_vid = new StepString(@"podr_vid");
        public static readonly StepString siapodr_usl = new StepString(@"podr_usl");
        public static readonly StepString siapodr_prof = new StepString(@"podr_prof");
        public static readonly StepString siapodr_phone_number = new StepString(@"podr_phone_number");
        public static readonly StepString siad_begin = new StepString(@"d_begin");
        public static readonly StepString siad_end = new StepString(@"d_end");
        public static readonly StepString siaout_reason = new StepString(@"out_reason");

        /// <summary>
        /// StepString counterparts of the reference keys pmcod and pokopf.
        /// </summary>
        public static readonly StepString sipmcod = new StepString(@"mcod");
        public static readonly StepString sipokopf = new StepString(@"okopf");
    }
}
