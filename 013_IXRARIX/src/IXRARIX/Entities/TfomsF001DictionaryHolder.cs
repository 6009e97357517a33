/*
 * Holds F001_TFOMS dictionary objects keyed by their TF_OKATO string and refreshes them on an
 * interval. GetRequiredAttributes adds to the base attribute set in two groups. The first group is
 * the entity's own attributes. The second is paths into the linked federal district and subject
 * records, including the subject's own district, so those related values come with each object.
 * ResolveDuplicateObject is overridden with an empty body, so the base version is not run when it
 * is called.
 */
using System.Collections.Generic;
using GEst.Common.Holders;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
    public class TfomsF001DictionaryHolder : BaseObjectHolder<string, F001_TFOMS>
    {
        /// <summary>
        /// Static key built from two fixed strings, shared by all instances.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", "TfomsF001DictionaryHolder");

        public TfomsF001DictionaryHolder()
        {
            Description = "Холдер справочника F001";
            storedEntity = "IES.F001_TFOMS";
            // Interval refresh mode is set here instead of relying on the base default.
            refreshMode = RefreshMode.Interval;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection obligatoryAttributes = base.GetRequiredAttributes();

            // Single-step attributes that belong to F001_TFOMS itself.
            obligatoryAttributes.AddRange(new Step[] {
                F001_TFOMS.siaTF_KOD,
                F001_TFOMS.siaTF_OKATO,
                F001_TFOMS.siaTF_OGRN,
                F001_TFOMS.siaNAME_TFP,
                F001_TFOMS.siaNAME_TFK,
                F001_TFOMS.siaINDEX,
                F001_TFOMS.siaADDRESS,
                F001_TFOMS.siaFAM_DIR,
                F001_TFOMS.siaIM_DIR,
                F001_TFOMS.siaOT_DIR,
                F001_TFOMS.siaPHONE,
                F001_TFOMS.siaFAX,
                F001_TFOMS.siaE_MAIL,
                F001_TFOMS.siaKF_TF,
                F001_TFOMS.siaWWW,
                F001_TFOMS.siaD_EDIT,
                F001_TFOMS.siaD_END,
                F001_TFOMS.siaTR_NAME,
                F001_TFOMS.siaT_NAIM,
                F001_TFOMS.siaBIK,
                F001_TFOMS.siaINN,
                F001_TFOMS.siaT_B,
                F001_TFOMS.siaOKTMO,
                F001_TFOMS.siaT_RS,
                F001_TFOMS.siaL_RS,
                F001_TFOMS.siaL_NAIM,
                F001_TFOMS.siaL_B,
                F001_TFOMS.siaKPP,
                F001_TFOMS.siaShortFIODative,
                F001_TFOMS.siaPAYMENT_PRED,
                F001_TFOMS.siaKBK,
                F001_TFOMS.siaCountSluchs
            });
            // Each Path starts at a link on F001_TFOMS and ends at an attribute of the linked
            // object. The last three go two links deep, from the subject through sipOKRUG to that
            // district's dates and name.
            obligatoryAttributes.AddRange(new Path[] {
                new Path(F001_TFOMS.sipFederalDistrict,
                    F015_FEDERAL_DISTRICT.siaDATEBEG),
                new Path(F001_TFOMS.sipFederalDistrict,
                    F015_FEDERAL_DISTRICT.siaDATEEND),
                new Path(F001_TFOMS.sipFederalDistrict,
                    F015_FEDERAL_DISTRICT.siaOKRNAME),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.siaKOD_OKATO),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.siaSUBNAME),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.siaDATEBEG),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.siaDATEEND),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.sipKOD_TF),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.sipOKRUG,
                    F015_FEDERAL_DISTRICT.siaDATEBEG),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.sipOKRUG,
                    F015_FEDERAL_DISTRICT.siaDATEEND),
                new Path(F001_TFOMS.sipF010Subject,
                    F010_SUBJECT.sipOKRUG,
                    F015_FEDERAL_DISTRICT.siaOKRNAME)
            });

            return obligatoryAttributes;
        }

        /// <summary>
        /// TF_OKATO.Value becomes the key, so lookups in this holder use that string.
        /// </summary>
        protected override string GetHashKey(F001_TFOMS bo)
        {
            return bo.TF_OKATO.Value;
        }

        /// <summary>
        /// The body is empty and does not call the base method.
        /// </summary>
        protected override void ResolveDuplicateObject(BaseObject source, BaseObject duplicate, string tKey)
        {
        }
    }
}
