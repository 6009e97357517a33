/*
 * Holds one set of insured-person identification values as a GEst object: FAM, IM, OT, DR and W,
 * policy and document keys, SNILS, ENP, a second group ending in _P, and one reference to a
 * RaldaVia ENTITIES record. Every key except PersFieldsID and Entities backs a StringField. Each
 * accessor casts the field stored under its key, and GetInstance creates or loads objects through
 * an Apartment when one is passed and through BaseObject otherwise. Unlike EXPERTISE_ERROR and
 * INSURED_CHECK_CRITERIA, this class adds no commands, no required attributes and no initial
 * values.
 */
using System;
using System.Runtime.Serialization;

using RaldaVia.Common;
using RaldaVia.Entities;

using ZENDATRA.Entities;

using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Поля идентификации застрахованных
    /// </summary>
    [Serializable]
    public class PERS_FIELDS : IESDataObject
    {
        /// <summary>
        /// Keys looked up in Fields. Apart from PersFieldsID, which is a GuidField, each a-prefixed
        /// key backs a StringField, including the date-named ones.
        /// </summary>
        public const string aPersFieldsID = "PersFieldsID";
        public const string aFAM = "FAM";
        public const string aIM = "IM";
        public const string aOT = "OT";
        public const string aDR = "DR";
        public const string aW = "W";
        public const string aSPOLIS = "SPOLIS";
        public const string aNPOLIS = "NPOLIS";
        public const string aVPOLIS = "VPOLIS";
        public const string aDateBegin = "DateBegin";
        public const string aDateEnd = "DateEnd";
        public const string aSMO = "SMO";
        public const string aDOCSER = "DOCSER";
        public const string aDOCNUM = "DOCNUM";
        public const string aSNILS = "SNILS";
        public const string aENP = "ENP";
        /// <summary>
        /// The _P keys repeat FAM, IM, OT, DR and W as a second group with the same StringField
        /// type.
        /// </summary>
        public const string aFAM_P = "FAM_P";
        public const string aIM_P = "IM_P";
        public const string aOT_P = "OT_P";
        public const string aDR_P = "DR_P";
        public const string aW_P = "W_P";
        public const string aIdentificator = "Identificator";
        public const string aNOVOR = "NOVOR";
        public const string aPolicy = "Policy";
        /// <summary>
        /// The only reference; the Entities property casts its value to RaldaVia.Entities.ENTITIES.
        /// </summary>
        public const string pEntities = "Entities";
        public const string ObjectDescription = "Поля идентификации застрахованных";
        public const string _Entity = "IES.PERS_FIELDS";

        /// <summary>
        /// The public constructor names the entity through _Entity; the protected ones serve
        /// KernelGetObject and deserialization.
        /// </summary>
        public PERS_FIELDS() : base(_Entity)
        {
        }

        protected PERS_FIELDS(string DataName) : base(DataName)
        {
        }

        protected PERS_FIELDS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected PERS_FIELDS(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hook that returns this class, so objects the base creates through it carry the
        /// accessors below.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new PERS_FIELDS(od, apartment, pkValue);
        }

        /// <summary>
        /// Creates a new object under the current DataName rather than _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new PERS_FIELDS(DataName);
        }

        /// <summary>
        /// The ID is a GuidField, like INSURED_CHECK_CRITERIA and unlike the IntField IDs of
        /// EXPERTISE_ERROR and MEDICAL_TREATMENT_TYPE.
        /// </summary>
        public GuidField PersFieldsID
        {
            get { return (GuidField)Fields[aPersFieldsID]; }
        }

        public StringField FAM
        {
            get { return (StringField)Fields[aFAM]; }
        }

        public StringField IM
        {
            get { return (StringField)Fields[aIM]; }
        }

        public StringField OT
        {
            get { return (StringField)Fields[aOT]; }
        }

        /// <summary>
        /// DR is a StringField, so it holds text rather than a DateTime. The same holds for DR_P,
        /// DateBegin and DateEnd.
        /// </summary>
        public StringField DR
        {
            get { return (StringField)Fields[aDR]; }
        }

        public StringField W
        {
            get { return (StringField)Fields[aW]; }
        }

        public StringField SPOLIS
        {
            get { return (StringField)Fields[aSPOLIS]; }
        }

        public StringField NPOLIS
        {
            get { return (StringField)Fields[aNPOLIS]; }
        }

        public StringField VPOLIS
        {
            get { return (StringField)Fields[aVPOLIS]; }
        }

        /// <summary>
        /// Text rather than a DateTimeField as in EXPERTISE_ERROR, so any date comparison or
        /// arithmetic needs the value parsed first.
        /// </summary>
        public StringField DateBegin
        {
            get { return (StringField)Fields[aDateBegin]; }
        }

        public StringField DateEnd
        {
            get { return (StringField)Fields[aDateEnd]; }
        }

        public StringField SMO
        {
            get { return (StringField)Fields[aSMO]; }
        }

        public StringField DOCSER
        {
            get { return (StringField)Fields[aDOCSER]; }
        }

        public StringField DOCNUM
        {
            get { return (StringField)Fields[aDOCNUM]; }
        }

        public StringField SNILS
        {
            get { return (StringField)Fields[aSNILS]; }
        }

        public StringField ENP
        {
            get { return (StringField)Fields[aENP]; }
        }

        /// <summary>
        /// The second group mirrors FAM, IM, OT, DR and W with _P added, one StringField each.
        /// </summary>
        public StringField FAM_P
        {
            get { return (StringField)Fields[aFAM_P]; }
        }

        public StringField IM_P
        {
            get { return (StringField)Fields[aIM_P]; }
        }

        public StringField OT_P
        {
            get { return (StringField)Fields[aOT_P]; }
        }

        public StringField DR_P
        {
            get { return (StringField)Fields[aDR_P]; }
        }

        public StringField W_P
        {
            get { return (StringField)Fields[aW_P]; }
        }

        /// <summary>
        /// Identificator, NOVOR and Policy are further text fields read through the same lookup and
        /// cast.
        /// </summary>
        public StringField Identificator
        {
            get { return (StringField)Fields[aIdentificator]; }
        }

        public StringField NOVOR
        {
            get { return (StringField)Fields[aNOVOR]; }
        }

        public StringField Policy
        {
            get { return (StringField)Fields[aPolicy]; }
        }

        /// <summary>
        /// The setter writes the object straight into the field's Value, the same way the getter
        /// reads it.
        /// </summary>
        public RaldaVia.Entities.ENTITIES Entities
        {
            get { return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value; }
            set { Fields[pEntities].Value = value; }
        }

        /// <summary>
        /// With no apartment, the static BaseObject.GetInstance is used; isNew defaults to true, so
        /// GetInstance() asks for a new object.
        /// </summary>
        public static PERS_FIELDS GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (PERS_FIELDS)BaseObject.GetInstance(_Entity, isNew);
            return (PERS_FIELDS)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Looked up by primaryKey with the same apartment rule. The cast throws
        /// InvalidCastException if the result is not a PERS_FIELDS.
        /// </summary>
        public static PERS_FIELDS GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (PERS_FIELDS)BaseObject.GetInstance(_Entity, primaryKey);
            return (PERS_FIELDS)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// StepString forms of every key, usable as ILexem steps when building Path expressions
        /// over this entity.
        /// </summary>
        public static readonly StepString siaPersFieldsID = new StepString(aPersFieldsID);
        public static readonly StepString siaFAM = new StepString(aFAM);
        public static readonly StepString siaIM = new StepString(aIM);
        public static readonly StepString siaOT = new StepString(aOT);
        public static readonly StepString siaDR = new StepString(aDR);
        public static readonly StepString siaW = new StepString(aW);
        public static readonly StepString siaSPOLIS = new StepString(aSPOLIS);
        public static readonly StepString siaNPOLIS = new StepString(aNPOLIS);
        public static readonly StepString siaVPOLIS = new StepString(aVPOLIS);
        public static readonly StepString siaDateBegin = new StepString(aDateBegin);
        public static readonly StepString siaDateEnd = new StepString(aDateEnd);
        public static readonly StepString siaSMO = new StepString(aSMO);
        public static readonly StepString siaDOCSER = new StepString(aDOCSER);
        public static readonly StepString siaDOCNUM = new StepString(aDOCNUM);
        public static readonly StepString siaSNILS = new StepString(aSNILS);
        public static readonly StepString siaENP = new StepString(aENP);
        public static readonly StepString siaFAM_P = new StepString(aFAM_P);
        public static readonly StepString siaIM_P = new StepString(aIM_P);
        public static readonly StepString siaOT_P = new StepString(aOT_P);
        public static readonly StepString siaDR_P = new StepString(aDR_P);
        public static readonly StepString siaW_P = new StepString(aW_P);
        public static readonly StepString siaIdentificator = new StepString(aIdentificator);
        public static readonly StepString siaNOVOR = new StepString(aNOVOR);
        public static readonly StepString siaPolicy = new StepString(aPolicy);
        public static readonly StepString sipEntities = new StepString(pEntities);
    }
}
