/*
 * Typed wrapper over the persistent entity type IES.FMO_NPR, built on the same pattern as FmoDs.
 * Every accessor fetches a field handle from FieldAccessor by a literal name on
 * EntityAccess.phc(this). Text, date, code and id fields are cast straight from that handle.
 * Reference fields go through ValueConverter.ovy on read and through ValueWriter on write. The
 * FmoDss collection is cast directly. Static loaders route through factory or finder calls
 * depending on whether a session is given. The static constructor builds FieldName objects from
 * the same literals the accessors use.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace Records
{
    /// <summary>
    /// Объект doc2: Направление
    /// </summary>
    [Serializable]
    public partial class FmoNpr : PersistentObjectBase
    {
        /// <summary>
        /// Новый (транзиентный) объект
        /// </summary>
        public FmoNpr()
            : base("IES.FMO_NPR")
        {

        }

        /// <summary>
        /// Объект класса
        /// </summary>
        protected FmoNpr(String DataName)
            : base(DataName)
        {

        }

        /// <summary>
        /// Объект класса с заранее определёнными параметрами
        /// </summary>
        protected FmoNpr(ObjectDefinition od,
                            Session apartment,
                            object pkValue)
                : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Системный конструктор, используется для десериализации
        /// </summary>
        protected FmoNpr(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// Keeps creation with explicit parameters on this type: the result is always an FmoNpr
        /// made by the protected three-argument constructor.
        /// </summary>
        protected override EntityInstance CreateWithParams(ObjectDefinition f, Session s, object ap)
        {
            return new FmoNpr(f, s, ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy is made by the String constructor, so EntityHelper.osj's result for this
            // instance is used as the data name.
            return new FmoNpr(EntityHelper.osj(this));
        }

        public IdValue FmoNprId()
        {
            // The cast through object defers type checking to run time. If the field holds
            // something other than IdValue, the cast throws when the getter is called instead of
            // failing to compile.
            return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoNprID");
        }

        public __ne48c0643124cfecc19c98cff.TextValue TalNum()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TAL_NUM");
        }

        public b48ed280d5714673a5a2285833469aac.DateValue TalD()
        {
            // TAL_D and TAL_P come back as DateValue, while TAL_NUM, IDNPR and the other text
            // fields come back as TextValue. Swapping one field name for another of a different
            // kind compiles but throws on the cast.
            return (b48ed280d5714673a5a2285833469aac.DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TAL_D");
        }

        public __ne48c0643124cfecc19c98cff.TextValue IdnprMis()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDNPR_MIS");
        }

        public __ne48c0643124cfecc19c98cff.TextValue Idnpr()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDNPR");
        }

        public __ne48c0643124cfecc19c98cff.TextValue Ds1()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DS1");
        }

        public b1c603af8c644ee58514013cfeecb0ef.CodeValue GrHmp()
        {
            // GR_HMP yields a CodeValue from a namespace different from the one FmoDs.DsType uses.
            // The two code types are therefore distinct and cannot be assigned to each other.
            return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "GR_HMP");
        }

        public __ne48c0643124cfecc19c98cff.TextValue Podr()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PODR");
        }

        public __ne48c0643124cfecc19c98cff.TextValue PodrName()
        {
            return (__ne48c0643124cfecc19c98cff.TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PODR_NAME");
        }

        public b48ed280d5714673a5a2285833469aac.DateValue TalP()
        {
            return (b48ed280d5714673a5a2285833469aac.DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TAL_P");
        }

        public Medical.OrgRegistry.MedicalOrgForm NprMo()
        {
            // Reference field pattern: the handle for NPR_MO is converted by ValueConverter.ovy,
            // then cast to MedicalOrgForm. The paired setter must use the identical literal, or it
            // writes a different field from the one the getter reads.
            return (Medical.OrgRegistry.MedicalOrgForm)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NPR_MO"));
        }

        public void SetNprMo(Medical.OrgRegistry.MedicalOrgForm value)
        {
            // Writes through the same FieldAccessor handle the getter reads, so a value set here
            // is what NprMo returns afterwards on this instance.
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NPR_MO"), value);
        }

        public FmoReasons.FmoReason Povod()
        {
            return (FmoReasons.FmoReason)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "POVOD"));
        }

        public void SetPovod(FmoReasons.FmoReason value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "POVOD"), value);
        }

        public IesMedicalTerms.MedicalTerm UslOk()
        {
            return (IesMedicalTerms.MedicalTerm)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "USL_OK"));
        }

        public void SetUslOk(IesMedicalTerms.MedicalTerm value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "USL_OK"), value);
        }

        public IesMedicalType.MedicalType Vidpom()
        {
            return (IesMedicalType.MedicalType)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VIDPOM"));
        }

        public void SetVidpom(IesMedicalType.MedicalType value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VIDPOM"), value);
        }

        public MedicalForms.MedicalFormRecord ForPom()
        {
            return (MedicalForms.MedicalFormRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FOR_POM"));
        }

        public void SetForPom(MedicalForms.MedicalFormRecord value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FOR_POM"), value);
        }

        public Profiles.Profile Profil()
        {
            return (Profiles.Profile)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROFIL"));
        }

        public void SetProfil(Profiles.Profile value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROFIL"), value);
        }

        public App.VmpTypes.VmpType VidHmp()
        {
            return (App.VmpTypes.VmpType)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VID_HMP"));
        }

        public void SetVidHmp(App.VmpTypes.VmpType value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VID_HMP"), value);
        }

        public Fmo.ReshHmp.FmoReshHmpRecord ReshHmp()
        {
            // RESH_HMP maps to FmoReshHmpRecord, while RESH below maps to FmoReshSmpRecord. The
            // two fields carry different record types and are not interchangeable.
            return (Fmo.ReshHmp.FmoReshHmpRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RESH_HMP"));
        }

        public void SetReshHmp(Fmo.ReshHmp.FmoReshHmpRecord value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RESH_HMP"), value);
        }

        public Fmo.ReshSmp.FmoReshSmpRecord Resh()
        {
            return (Fmo.ReshSmp.FmoReshSmpRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RESH"));
        }

        public void SetResh(Fmo.ReshSmp.FmoReshSmpRecord value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RESH"), value);
        }

        public Ies.BedProfiles.BedProfile ProfilK()
        {
            return (Ies.BedProfiles.BedProfile)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROFIL_K"));
        }

        public void SetProfilK(Ies.BedProfiles.BedProfile value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROFIL_K"), value);
        }

        public InsuranceClaimsExport.InvoiceRecord SchetZap()
        {
            // Unlike most field names here, SchetZap is mixed case. The literal must match the
            // static constructor's string exactly, with no upper-case conversion.
            return (InsuranceClaimsExport.InvoiceRecord)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetZap"));
        }

        public void SetSchetZap(InsuranceClaimsExport.InvoiceRecord value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetZap"), value);
        }

        public __nef40760483bc017dbaefce9e.EntityCollection FmoDss()
        {
            // The collection is cast directly from the field handle with no ValueConverter.ovy
            // step. No setter is paired with it in this class.
            return (__nef40760483bc017dbaefce9e.EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FmoDss");
        }

        /// <summary>
        /// With no session, EntityFactory receives the type name and flag. Otherwise EntityLoader
        /// also receives the session. The flag is forwarded unchanged in both branches, and the
        /// result is cast to FmoNpr.
        /// </summary>
        public static FmoNpr Load(bool f = true, Session s = null)
        {
            if (s == null)
            {
                return (FmoNpr)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.FMO_NPR", f);
            }
            return (FmoNpr)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.FMO_NPR", f);
        }

        /// <summary>
        /// The key object is passed as is to EntityCreator.osz or to EntityFinder with the session.
        /// No check is made here, so a null or mistyped key reaches those calls unchanged.
        /// </summary>
        public static FmoNpr LoadByKey(object f, Session s = null)
        {
            if (s == null)
            {
                return (FmoNpr)(object)EntityCreator.osz("IES.FMO_NPR", f);
            }
            return (FmoNpr)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.FMO_NPR", f);
        }

        /// <summary>
        /// Runs once, before the type is first used, and fills the static FieldName members. There
        /// are 22 names, matching one for one the literals passed by the 22 field accessors above,
        /// from FmoNprID through FmoDss.
        /// </summary>
        static FmoNpr()
        {
            FmoNprIdField = new FieldName("FmoNprID");
            TalNumField = new FieldName("TAL_NUM");
            TalDField = new FieldName("TAL_D");
            IdnprMisField = new FieldName("IDNPR_MIS");
            IdnprField = new FieldName("IDNPR");
            Ds1Field = new FieldName("DS1");
            GrHmpField = new FieldName("GR_HMP");
            PodrField = new FieldName("PODR");
            PodrNameField = new FieldName("PODR_NAME");
            TalPField = new FieldName("TAL_P");
            NprMoField = new FieldName("NPR_MO");
            PovodField = new FieldName("POVOD");
            UslOkField = new FieldName("USL_OK");
            VidpomField = new FieldName("VIDPOM");
            ForPomField = new FieldName("FOR_POM");
            ProfilField = new FieldName("PROFIL");
            VidHmpField = new FieldName("VID_HMP");
            ReshHmpField = new FieldName("RESH_HMP");
            ReshField = new FieldName("RESH");
            ProfilKField = new FieldName("PROFIL_K");
            SchetZapField = new FieldName("SchetZap");
            FmoDssField = new FieldName("FmoDss");
        }
    }
}
