/*
 * Defines a register-record entity on the GEst object model. Each typed property looks up a field
 * in the inherited Fields collection by a string key, and the matching StepString statics carry
 * the same names for building Path expressions. GetInstance creates or loads records, through an
 * Apartment when one is passed and otherwise through BaseObject, and the KernelGetObject overrides
 * construct this concrete type. GetRequiredAttributes and GetStyle work as a pair. In a style
 * context the first asks for the IsAddToAct flags of each child case's act item, and the second
 * reads those flags to colour the record. CalculateAttribute builds the full-name values FIO and
 * FIO_P from their name parts.
 */
using GEst.Common;
using GEst.Expression;
using System;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Базовая запись счет-реестра
    /// </summary>
    [Serializable]
    public class SCHET_ZAP : IESDataObject {

        /// <summary>
        /// Attribute keys into Fields. Each typed getter below indexes Fields with one of these, so
        /// renaming a value makes that getter look up a different field.
        /// </summary>
        public const string aSchetZapID = "SchetZapID";
        public const string aSPOLIS = "SPOLIS";
        public const string aNPOLIS = "NPOLIS";
        public const string aENP = "ENP";
        public const string aNOVOR = "NOVOR";
        public const string aN_ZAP = "N_ZAP";
        public const string aFAM = "FAM";
        public const string aIM = "IM";
        public const string aOT = "OT";
        public const string aDR = "DR";
        public const string aFAM_P = "FAM_P";
        public const string aIM_P = "IM_P";
        public const string aOT_P = "OT_P";
        public const string aDR_P = "DR_P";
        public const string aMR = "MR";
        public const string aDOCSER = "DOCSER";
        public const string aDOCNUM = "DOCNUM";
        public const string aSNILS = "SNILS";
        public const string aOKATOG = "OKATOG";
        public const string aOKATOP = "OKATOP";
        public const string aCOMENTP = "COMENTP";
        public const string aST_OKATO = "ST_OKATO";
        public const string aVNOV_D = "VNOV_D";
        public const string aDOST = "DOST";
        public const string aDOST_P = "DOST_P";
        public const string aDOCDATE = "DOCDATE";
        public const string aDOCORG = "DOCORG";
        public const string aSOC = "SOC";
        public const string aFIO_S = "FIO_S";
        public const string aFIO_S_P = "FIO_S_P";

        /// <summary>
        /// StepString forms of the same names, for Path expressions such as those built in
        /// GetRequiredAttributes. Each must keep the same text as its string constant, or path
        /// lookups and key lookups stop meeting on the same attribute.
        /// </summary>
        public static readonly StepString siaSchetZapID = new StepString("SchetZapID");
        public static readonly StepString siaSPOLIS = new StepString("SPOLIS");
        public static readonly StepString siaNPOLIS = new StepString("NPOLIS");
        public static readonly StepString siaENP = new StepString("ENP");
        public static readonly StepString siaNOVOR = new StepString("NOVOR");
        public static readonly StepString siaN_ZAP = new StepString("N_ZAP");
        public static readonly StepString siaFAM = new StepString("FAM");
        public static readonly StepString siaIM = new StepString("IM");
        public static readonly StepString siaOT = new StepString("OT");
        public static readonly StepString siaDR = new StepString("DR");
        public static readonly StepString siaFAM_P = new StepString("FAM_P");
        public static readonly StepString siaIM_P = new StepString("IM_P");
        public static readonly StepString siaOT_P = new StepString("OT_P");
        public static readonly StepString siaDR_P = new StepString("DR_P");
        public static readonly StepString siaMR = new StepString("MR");
        public static readonly StepString siaDOCSER = new StepString("DOCSER");
        public static readonly StepString siaDOCNUM = new StepString("DOCNUM");
        public static readonly StepString siaSNILS = new StepString("SNILS");
        public static readonly StepString siaOKATOG = new StepString("OKATOG");
        public static readonly StepString siaOKATOP = new StepString("OKATOP");
        public static readonly StepString siaCOMENTP = new StepString("COMENTP");
        public static readonly StepString siaST_OKATO = new StepString("ST_OKATO");
        public static readonly StepString siaVNOV_D = new StepString("VNOV_D");
        public static readonly StepString siaDOST = new StepString("DOST");
        public static readonly StepString siaDOST_P = new StepString("DOST_P");
        public static readonly StepString siaDOCDATE = new StepString("DOCDATE");
        public static readonly StepString siaDOCORG = new StepString("DOCORG");
        public static readonly StepString siaSOC = new StepString("SOC");
        public static readonly StepString siaFIO_S = new StepString("FIO_S");
        public static readonly StepString siaFIO_S_P = new StepString("FIO_S_P");

        /// <summary>
        /// Keys of the two choice fields, read through the MatchKey and NEXT_D ChoiceField
        /// accessors.
        /// </summary>
        public const string chMatchKey = "MatchKey";
        public const string chNEXT_D = "NEXT_D";

        /// <summary>
        /// Allowed MatchKey values run from 0 to 11. Each constant equals the number in its name,
        /// so _MatchKey._3 is the stored value 3.
        /// </summary>
        public static class _MatchKey {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
            public const int _8 = 8;
            public const int _9 = 9;
            public const int _10 = 10;
            public const int _11 = 11;
        }

        /// <summary>
        /// NEXT_D values run from 1 to 12 and, unlike MatchKey, have no 0.
        /// </summary>
        public static class _NEXT_D {
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
            public const int _8 = 8;
            public const int _9 = 9;
            public const int _10 = 10;
            public const int _11 = 11;
            public const int _12 = 12;
        }

        public static readonly StepString sichMatchKey = new StepString("MatchKey");
        public static readonly StepString sichNEXT_D = new StepString("NEXT_D");

        /// <summary>
        /// Keys of linked objects. The linked properties read and write Fields[key].Value under
        /// these names rather than the field object itself.
        /// </summary>
        public const string pVPOLIS = "VPOLIS";
        public const string pW = "W";
        public const string pW_P = "W_P";
        public const string pDOCTYPE = "DOCTYPE";
        public const string pSchet = "Schet";
        public const string pInsuredPolicy = "InsuredPolicy";
        public const string pPolicy = "Policy";
        public const string pLastInsuranceAffilatiion = "LastInsuranceAffilatiion";
        public const string pOuterPolicy = "OuterPolicy";
        public const string pSMO = "SMO";
        public const string pFrzlPolicyItem = "FrzlPolicyItem";
        public const string pMO_PR = "MO_PR";
        public const string pVZ = "VZ";

        public static readonly StepString sipVPOLIS = new StepString("VPOLIS");
        public static readonly StepString sipW = new StepString("W");
        public static readonly StepString sipW_P = new StepString("W_P");
        public static readonly StepString sipDOCTYPE = new StepString("DOCTYPE");
        public static readonly StepString sipSchet = new StepString("Schet");
        public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
        public static readonly StepString sipPolicy = new StepString("Policy");
        public static readonly StepString sipLastInsuranceAffilatiion = new StepString("LastInsuranceAffilatiion");
        public static readonly StepString sipOuterPolicy = new StepString("OuterPolicy");
        public static readonly StepString sipSMO = new StepString("SMO");
        public static readonly StepString sipFrzlPolicyItem = new StepString("FrzlPolicyItem");
        public static readonly StepString sipMO_PR = new StepString("MO_PR");
        public static readonly StepString sipVZ = new StepString("VZ");

        /// <summary>
        /// Key of the SchetSluchAccomplished link, read and written like the keys above.
        /// </summary>
        public const string lSchetSluchAccomplished = "SchetSluchAccomplished";

        public static readonly StepString silSchetSluchAccomplished = new StepString("SchetSluchAccomplished");

        /// <summary>
        /// Keys of child collections. Their properties cast the field object itself to ChildList
        /// instead of unwrapping Value.
        /// </summary>
        public const string cSchetSluchs = "SchetSluchs";
        public const string cInsuranceAffilatiions = "InsuranceAffilatiions";
        public const string cInsuranceAffiliationHistorys = "InsuranceAffiliationHistorys";
        public const string cFrzlMessageZps = "FrzlMessageZps";

        public static readonly StepString sicSchetSluchs = new StepString("SchetSluchs");
        public static readonly StepString sicInsuranceAffilatiions = new StepString("InsuranceAffilatiions");
        public static readonly StepString sicInsuranceAffiliationHistorys = new StepString("InsuranceAffiliationHistorys");
        public static readonly StepString sicFrzlMessageZps = new StepString("FrzlMessageZps");

        /// <summary>
        /// Names of the two computed full-name attributes, which CalculateAttribute matches to
        /// produce their values.
        /// </summary>
        public const string aFIO = "FIO";
        public const string aFIO_P = "FIO_P";

        public static readonly StepString siaFIO = new StepString("FIO");
        public static readonly StepString siaFIO_P = new StepString("FIO_P");

        /// <summary>
        /// _Entity is the name passed to every GetInstance call, and the public constructor uses
        /// the same literal.
        /// </summary>
        public const string ObjectDescription = "Базовая запись счет-реестра";
        public const string _Entity = "IES.SCHET_ZAP";

        public SCHET_ZAP() : base("IES.SCHET_ZAP") {}
        /// <summary>
        /// Lets a subclass bind the object to its own entity name. KernelGetObject() passes
        /// DataName here to copy the current name.
        /// </summary>
        protected SCHET_ZAP(string DataName) : base(DataName) {}
        /// <summary>
        /// Binds a new instance to an object description, an apartment and a primary key value, and
        /// is called from KernelGetObject.
        /// </summary>
        protected SCHET_ZAP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

        /// <summary>
        /// Deserialization constructor. It only forwards to the base, which restores the state.
        /// </summary>
        protected SCHET_ZAP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #region Interfaces realization

        #region INewBaseObject
        /// <summary>
        /// Returns a SCHET_ZAP instead of a base object for the given description, apartment and
        /// key, so the result can be cast to this type and has its typed properties.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new SCHET_ZAP(od, apartment, pkValue);
        }
        #endregion

        #region IBaseObject
        /// <summary>
        /// Builds a fresh object with this instance's DataName, not the fixed IES.SCHET_ZAP, so an
        /// object created under another entity name keeps that name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new SCHET_ZAP(this.DataName);
        }
        #endregion

        #endregion

        #region Field properties
        /// <summary>
        /// Field accessors return the field object, not its value, so callers use Value and IsNull
        /// on it. A field stored under the key with another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public GEst.Common.Fields.GuidField SchetZapID {
            get { return (GEst.Common.Fields.GuidField)Fields[aSchetZapID]; }
        }
        public GEst.Common.Fields.StringField SPOLIS {
            get { return (GEst.Common.Fields.StringField)Fields[aSPOLIS]; }
        }
        public GEst.Common.Fields.StringField NPOLIS {
            get { return (GEst.Common.Fields.StringField)Fields[aNPOLIS]; }
        }
        public GEst.Common.Fields.StringField ENP {
            get { return (GEst.Common.Fields.StringField)Fields[aENP]; }
        }
        public GEst.Common.Fields.StringField NOVOR {
            get { return (GEst.Common.Fields.StringField)Fields[aNOVOR]; }
        }
        public GEst.Common.Fields.IntField N_ZAP {
            get { return (GEst.Common.Fields.IntField)Fields[aN_ZAP]; }
        }
        public GEst.Common.Fields.StringField FAM {
            get { return (GEst.Common.Fields.StringField)Fields[aFAM]; }
        }
        public GEst.Common.Fields.StringField IM {
            get { return (GEst.Common.Fields.StringField)Fields[aIM]; }
        }
        public GEst.Common.Fields.StringField OT {
            get { return (GEst.Common.Fields.StringField)Fields[aOT]; }
        }
        public GEst.Common.Fields.DateTimeField DR {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDR]; }
        }
        public GEst.Common.Fields.StringField FAM_P {
            get { return (GEst.Common.Fields.StringField)Fields[aFAM_P]; }
        }
        public GEst.Common.Fields.StringField IM_P {
            get { return (GEst.Common.Fields.StringField)Fields[aIM_P]; }
        }
        public GEst.Common.Fields.StringField OT_P {
            get { return (GEst.Common.Fields.StringField)Fields[aOT_P]; }
        }
        public GEst.Common.Fields.DateTimeField DR_P {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDR_P]; }
        }
        public GEst.Common.Fields.StringField MR {
            get { return (GEst.Common.Fields.StringField)Fields[aMR]; }
        }
        public GEst.Common.Fields.StringField DOCSER {
            get { return (GEst.Common.Fields.StringField)Fields[aDOCSER]; }
        }
        public GEst.Common.Fields.StringField DOCNUM {
            get { return (GEst.Common.Fields.StringField)Fields[aDOCNUM]; }
        }
        public GEst.Common.Fields.StringField SNILS {
            get { return (GEst.Common.Fields.StringField)Fields[aSNILS]; }
        }
        public GEst.Common.Fields.StringField OKATOG {
            get { return (GEst.Common.Fields.StringField)Fields[aOKATOG]; }
        }
        public GEst.Common.Fields.StringField OKATOP {
            get { return (GEst.Common.Fields.StringField)Fields[aOKATOP]; }
        }
        public GEst.Common.Fields.StringField COMENTP {
            get { return (GEst.Common.Fields.StringField)Fields[aCOMENTP]; }
        }
        public GEst.Common.Fields.StringField ST_OKATO {
            get { return (GEst.Common.Fields.StringField)Fields[aST_OKATO]; }
        }
        public GEst.Common.Fields.IntField VNOV_D {
            get { return (GEst.Common.Fields.IntField)Fields[aVNOV_D]; }
        }
        public GEst.Common.Fields.StringField DOST {
            get { return (GEst.Common.Fields.StringField)Fields[aDOST]; }
        }
        public GEst.Common.Fields.StringField DOST_P {
            get { return (GEst.Common.Fields.StringField)Fields[aDOST_P]; }
        }
        public GEst.Common.Fields.DateTimeField DOCDATE {
            get { return (GEst.Common.Fields.DateTimeField)Fields[aDOCDATE]; }
        }
        public GEst.Common.Fields.StringField DOCORG {
            get { return (GEst.Common.Fields.StringField)Fields[aDOCORG]; }
        }
        public GEst.Common.Fields.StringField SOC {
            get { return (GEst.Common.Fields.StringField)Fields[aSOC]; }
        }
        public GEst.Common.Fields.StringField FIO_S {
            get { return (GEst.Common.Fields.StringField)Fields[aFIO_S]; }
        }
        public GEst.Common.Fields.StringField FIO_S_P {
            get { return (GEst.Common.Fields.StringField)Fields[aFIO_S_P]; }
        }

        /// <summary>
        /// Choice accessors. The stored numbers correspond to the _MatchKey and _NEXT_D constants
        /// above.
        /// </summary>
        public GEst.Common.Fields.ChoiceField MatchKey {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chMatchKey]; }
        }
        public GEst.Common.Fields.ChoiceField NEXT_D {
            get { return (GEst.Common.Fields.ChoiceField)Fields[chNEXT_D]; }
        }
        #endregion

        #region Attribute properties
        #endregion

        #region Linked properties
        /// <summary>
        /// Linked properties unwrap Value. The getter returns the linked object cast to its type,
        /// or null when Value is null, and the setter stores the object back into the same field.
        /// </summary>
        public F008_OMS_TYPE VPOLIS {
            get { return (F008_OMS_TYPE)Fields[pVPOLIS].Value; }
            set { Fields[pVPOLIS].Value = value; }
        }
        public V005_SEX W {
            get { return (V005_SEX)Fields[pW].Value; }
            set { Fields[pW].Value = value; }
        }
        public V005_SEX W_P {
            get { return (V005_SEX)Fields[pW_P].Value; }
            set { Fields[pW_P].Value = value; }
        }
        public F011_DOCUMENT_TYPE DOCTYPE {
            get { return (F011_DOCUMENT_TYPE)Fields[pDOCTYPE].Value; }
            set { Fields[pDOCTYPE].Value = value; }
        }
        public SCHET Schet {
            get { return (SCHET)Fields[pSchet].Value; }
            set { Fields[pSchet].Value = value; }
        }
        /// <summary>
        /// Reads and writes under the key pPolicy, not pInsuredPolicy, while the cast target is
        /// INSURED_POLICY.
        /// </summary>
        public INSURED_POLICY Policy {
            get { return (INSURED_POLICY)Fields[pPolicy].Value; }
            set { Fields[pPolicy].Value = value; }
        }
        public F002_SMO SMO {
            get { return (F002_SMO)Fields[pSMO].Value; }
            set { Fields[pSMO].Value = value; }
        }
        public F032_TRMO MO_PR {
            get { return (F032_TRMO)Fields[pMO_PR].Value; }
            set { Fields[pMO_PR].Value = value; }
        }
        public V039_EMP_TYPE VZ {
            get { return (V039_EMP_TYPE)Fields[pVZ].Value; }
            set { Fields[pVZ].Value = value; }
        }
        public FRZL_POLICY_ITEM FrzlPolicyItem {
            get { return (FRZL_POLICY_ITEM)Fields[pFrzlPolicyItem].Value; }
            set { Fields[pFrzlPolicyItem].Value = value; }
        }
        public INSURANCE_AFFILATIION LastInsuranceAffilatiion {
            get { return (INSURANCE_AFFILATIION)Fields[pLastInsuranceAffilatiion].Value; }
            set { Fields[pLastInsuranceAffilatiion].Value = value; }
        }
        public OUTER_POLICY OuterPolicy {
            get { return (OUTER_POLICY)Fields[pOuterPolicy].Value; }
            set { Fields[pOuterPolicy].Value = value; }
        }
        /// <summary>
        /// Uses the link key lSchetSluchAccomplished in the same get-and-set way as the other
        /// linked properties.
        /// </summary>
        public SCHET_SLUCH_ACCOMPLISHED SchetSluchAccomplished {
            get { return (SCHET_SLUCH_ACCOMPLISHED)Fields[lSchetSluchAccomplished].Value; }
            set { Fields[lSchetSluchAccomplished].Value = value; }
        }
        #endregion

        #region Collection properties
        /// <summary>
        /// Child lists of related objects. SchetSluchs is the list GetStyle walks, and each of its
        /// elements is cast to SCHET_SLUCH there.
        /// </summary>
        public GEst.Common.Collections.ChildList SchetSluchs {
            get { return (GEst.Common.Collections.ChildList)Fields[cSchetSluchs]; }
        }
        public GEst.Common.Collections.ChildList InsuranceAffilatiions {
            get { return (GEst.Common.Collections.ChildList)Fields[cInsuranceAffilatiions]; }
        }
        public GEst.Common.Collections.ChildList InsuranceAffiliationHistorys {
            get { return (GEst.Common.Collections.ChildList)Fields[cInsuranceAffiliationHistorys]; }
        }
        public GEst.Common.Collections.ChildList FrzlMessageZps {
            get { return (GEst.Common.Collections.ChildList)Fields[cFrzlMessageZps]; }
        }
        #endregion

        /// <summary>
        /// Uses the apartment's GetInstance when one is given, otherwise BaseObject.GetInstance,
        /// and casts the result. A call with no arguments resolves to this overload with isNew
        /// true.
        /// </summary>
        public static SCHET_ZAP GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null) {
            if (apartment == null)
                return (SCHET_ZAP)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            return (SCHET_ZAP)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key through the same apartment-or-BaseObject choice. Overload
        /// resolution picks this method for any argument that is not a bool, so GetInstance(id)
        /// comes here while GetInstance(false) goes to the isNew overload.
        /// </summary>
        public static SCHET_ZAP GetInstance(object primaryKey, GEst.Common.Apartment apartment = null) {
            if (apartment == null)
                return (SCHET_ZAP)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            return (SCHET_ZAP)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Adds to the base list of attribute paths. Worked cases, assuming StyleContext and
        /// ValidationContext are distinct types: a StyleContext gains both paths, a
        /// ValidationContext gains none, and any other context gains only the Schet link.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
        {
            PathsCollection paths = base.GetRequiredAttributes(context);
            // GetStyle reads SchetActItem.IsAddToAct for every child case, so style contexts
            // request that three-step path up front.
            if (context is GEst.StyleContext)
                paths.Add(new Path(new ILexem[] { sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct }));
            // The Schet link is requested in all contexts except validation.
            if (!(context is GEst.ValidationContext))
                paths.Add(new Path(sipSchet));
            return paths;
        }

        /// <summary>
        /// Only COLOR_TYPE is computed here, and any other style type is passed to the base. RED
        /// means at least one child case has an act item with IsAddToAct true. GREEN means some
        /// child has an act item and none of them is flagged. Null covers no children and children
        /// without act items.
        /// </summary>
        public override string GetStyle(string styleType, string context)
        {
            if (styleType != "COLOR_TYPE")
                return base.GetStyle(styleType, context);

            // With no child cases the method falls through to null, the same result an empty loop
            // would give.
            if (SchetSluchs.Count > 0) {
                bool hasActItem = false;
                // The foreach casts each element to SCHET_SLUCH, so any other element type in the
                // list throws InvalidCastException.
                foreach (SCHET_SLUCH sluch in SchetSluchs) {
                    if (sluch.SchetActItem != null) {
                        // RED returns at the first flagged item, so later children are not
                        // inspected. Example: act items with flags false then true give RED on the
                        // second child.
                        if (sluch.SchetActItem.IsAddToAct.Value)
                            return "RED";
                        // Set only for unflagged act items. Flags false, false give GREEN, and
                        // children without act items leave it false, which gives null.
                        hasActItem = true;
                    }
                }
                if (hasActItem)
                    return "GREEN";
            }
            return null;
        }

        /// <summary>
        /// Computes FIO and FIO_P on request, and hands every other calculated attribute to the
        /// base.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            switch (of.Description.Name) {
                case aFIO:
                    // Joins surname, first name and patronymic with single spaces, turning null
                    // parts into empty strings while both spaces stay. Example: FAM "X", IM "Y",
                    // OT null gives "X Y " with a trailing space, and all three null gives two
                    // spaces.
                    of.Value = $"{(FAM.IsNull ? string.Empty : FAM.Value)} {(IM.IsNull ? string.Empty : IM.Value)} {(OT.IsNull ? string.Empty : OT.Value)}";
                    break;
                case aFIO_P:
                    // Same composition from the _P parts, with the same spacing when parts are
                    // null.
                    of.Value = $"{(FAM_P.IsNull ? string.Empty : FAM_P.Value)} {(IM_P.IsNull ? string.Empty : IM_P.Value)} {(OT_P.IsNull ? string.Empty : OT_P.Value)}";
                    break;
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }
    }
}
