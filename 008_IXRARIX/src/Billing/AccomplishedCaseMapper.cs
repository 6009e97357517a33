/*
 * Builds one outgoing record from an incoming record `c` for the bill `d`, or returns null when
 * `c` is flagged as skipped. A new output entity `f` is created and logged. Plain fields are
 * copied as they are, some only when the source is not empty, and dictionary references are copied
 * as proxies. The policy type, series, number and ENP are each chosen from a chain of sources. Any
 * linked accomplished case is mapped before the record's cases, because each case mapping receives
 * it. Only when `f` is fully filled is it linked to `d` and appended to `d`'s list of outgoing
 * records.
 */
namespace Billing
{
    internal class AccomplishedCaseMapper : ExportStepBase
    {
        /// <summary>
        /// `a` is the export context passed to the entity factory and the mappers, `c` is the
        /// source record, `d` is the bill the output joins, and `e` is the process that receives
        /// log entries. Returns the new record, or null when `c` is skipped.
        /// </summary>
        public static IXRARIX.Entities.MTR_SCHET_ZAP BuildOutput(ExportContext a, IXRARIX.Entities.SCHET_ZAP c, IXRARIX.Entities.SCHET d, RaldaVia.Common.Process e)
        {
            if (!ServiceLocator.ZapChecks.IsSkipped(c))
            {
                // Takes the first entry of the current company settings. It is read only to decide
                // whether policy data may come from the policy register.
                IXRARIX.Entities.COMPANY_SETTINGS companySettings = ((CompanySettingsSource<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).GetValues()[0];

                IXRARIX.Entities.MTR_SCHET_OUT_ZAP f = (IXRARIX.Entities.MTR_SCHET_OUT_ZAP)ServiceLocator.EntityFactory.Create(a, "IES.MTR_SCHET_OUT_ZAP", true);

                // Logs the new entity's description to process `e` before any field is filled.
                ServiceLocator.ProcessLog.Add(e, ServiceLocator.EntityInfo.Describe(f));

                // These copies run unconditionally, so an empty source value is written to `f` as
                // well.
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.MO_SHORT_NAME(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.MO_SHORT_NAME(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NAST_REASON_MR_NAME(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NAST_REASON_MR_NAME(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NAST_REASON_MR_DATE(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NAST_REASON_MR_DATE(c)));

                IXRARIX.Entities.MTR_SCHET_OUT_ZAP bb = f;
                // A null document type stays null; otherwise it is wrapped in a proxy before being
                // set on `f`. The sex fields and the first and last policy-type branches repeat
                // this same pattern.
                IXRARIX.Entities.F011_DOCUMENT_TYPE bz = ServiceLocator.DocumentTypes.GetDocType(c);
                EntityProxy cd;
                if (bz == null)
                    cd = null;
                else
                    cd = ServiceLocator.Proxies.GetProxy(bz, null);
                ServiceLocator.DocTypeSetter.SetDocType(bb, (IXRARIX.Entities.F011_DOCUMENT_TYPE)cd);

                // Guarded copies run only when the source field is not empty, so an empty source
                // leaves `f`'s field as the factory created it.
                if (!ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.ZapExtraFields.KOD_MT(c)))
                {
                    ServiceLocator.ExtraSetter.Set(ServiceLocator.ZapExtraFields.KOD_MT(f), ServiceLocator.ExtraGetter.Get(ServiceLocator.ZapExtraFields.KOD_MT(c)));
                }

                if (!ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.ZapFields.SPLIT_TAG(c)))
                {
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.SPLIT_TAG(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.SPLIT_TAG(c)));
                }

                if (!ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.ZapExtraFields.NAPR_OTKUDA(c)))
                {
                    ServiceLocator.ExtraSetter.Set(ServiceLocator.ZapExtraFields.NAPR_OTKUDA(f), ServiceLocator.ExtraGetter.Get(ServiceLocator.ZapExtraFields.NAPR_OTKUDA(c)));
                }

                if (!ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.ZapExtraFields.NAPR_VID_MP(c)))
                {
                    ServiceLocator.ExtraSetter.Set(ServiceLocator.ZapExtraFields.NAPR_VID_MP(f), ServiceLocator.ExtraGetter.Get(ServiceLocator.ZapExtraFields.NAPR_VID_MP(c)));
                }

                // Unconditional copies of the card, referral, transfer and insurance-contract
                // fields.
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.KART_NUM(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.KART_NUM(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NAPR_DATE(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NAPR_DATE(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.D_TYPE(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.D_TYPE(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPR_MO(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NPR_MO(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPR_DATE(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NPR_DATE(c)));
                // The only integer field copied in this block; it goes through the integer getter
                // and setter.
                ServiceLocator.IntSetter.Set(ServiceLocator.IntFields.NOM_KARTV(f), ServiceLocator.IntGetter.Get(ServiceLocator.IntFields.NOM_KARTV(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.DATE_KARTV(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.DATE_KARTV(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.DATE_PEREVOD(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.DATE_PEREVOD(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.DATE_STOMAT(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.DATE_STOMAT(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NOM_STRAH_DOG(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NOM_STRAH_DOG(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.DATE_STRAH_DOG_B(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.DATE_STRAH_DOG_B(c)));
                ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.DATE_STRAH_DOG_E(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.DATE_STRAH_DOG_E(c)));

                // Register data is used only when the company setting is on and `c` has a register
                // policy with both a number and a type. Otherwise the type, series and number are
                // copied from `c`. Example: setting on, policy number filled but type empty, so
                // this branch copies from `c`.
                if (!ServiceLocator.BoolGetter.Get(ServiceLocator.SettingsFields.USE_POLICY_REGISTER(companySettings))
                    || ServiceLocator.PolicyRegister.GetPolicy(c) == null
                    || ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.PolicyFields.NUMBER(ServiceLocator.PolicyRegister.GetPolicy(c)))
                    || ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.PolicyFields.TYPE(ServiceLocator.PolicyRegister.GetPolicy(c))))
                {
                    IXRARIX.Entities.MTR_SCHET_OUT_ZAP aa = f;
                    IXRARIX.Entities.F008_OMS_TYPE ab = ServiceLocator.PolicyTypes.GetVpolis(c);
                    EntityProxy ac;
                    if (ab == null)
                        ac = null;
                    else
                        ac = ServiceLocator.Proxies.GetProxy(ab, null);
                    ServiceLocator.PolicyTypeSetter.SetVpolis(aa, (IXRARIX.Entities.F008_OMS_TYPE)ac);

                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.SPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.SPOLIS(c)));
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NPOLIS(c)));
                }
                else if (ServiceLocator.Strings.Matches(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.TYPE(ServiceLocator.PolicyRegister.GetPolicy(c))), "C"))
                {
                    ServiceLocator.PolicyTypeSetter.SetVpolis(f, (IXRARIX.Entities.F008_OMS_TYPE)ServiceLocator.Dictionaries.GetById("IES.F008_OMS_TYPE", 1));
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.SPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.SERIES(ServiceLocator.PolicyRegister.GetPolicy(c))));
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.NUMBER(ServiceLocator.PolicyRegister.GetPolicy(c))));
                }
                else if (ServiceLocator.Strings.Matches(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.TYPE(ServiceLocator.PolicyRegister.GetPolicy(c))), "В")
                         && ServiceLocator.Text.Length(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.NUMBER(ServiceLocator.PolicyRegister.GetPolicy(c)))) == 9)
                {
                    ServiceLocator.PolicyTypeSetter.SetVpolis(f, (IXRARIX.Entities.F008_OMS_TYPE)ServiceLocator.Dictionaries.GetById("IES.F008_OMS_TYPE", 2));
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.NUMBER(ServiceLocator.PolicyRegister.GetPolicy(c))));
                }
                else if (ServiceLocator.Strings.Matches(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.TYPE(ServiceLocator.PolicyRegister.GetPolicy(c))), "П") ||
                         ServiceLocator.Strings.Matches(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.TYPE(ServiceLocator.PolicyRegister.GetPolicy(c))), "Э") ||
                         ServiceLocator.Strings.Matches(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.TYPE(ServiceLocator.PolicyRegister.GetPolicy(c))), "К"))
                {
                    ServiceLocator.PolicyTypeSetter.SetVpolis(f, (IXRARIX.Entities.F008_OMS_TYPE)ServiceLocator.Dictionaries.GetById("IES.F008_OMS_TYPE", 3));
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.ENP(ServiceLocator.PolicyRegister.GetPolicy(c))));
                }
                else
                {
                    IXRARIX.Entities.MTR_SCHET_OUT_ZAP ad = f;
                    IXRARIX.Entities.F008_OMS_TYPE ae = ServiceLocator.PolicyTypes.GetVpolis(c);
                    EntityProxy af;
                    if (ae == null)
                        af = null;
                    else
                        af = ServiceLocator.Proxies.GetProxy(ae, null);
                    ServiceLocator.PolicyTypeSetter.SetVpolis(ad, (IXRARIX.Entities.F008_OMS_TYPE)af);

                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.SPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.SPOLIS(c)));
                    ServiceLocator.StringSetter.Set(ServiceLocator.ZapFields.NPOLIS(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NPOLIS(c)));
                }

                IXRARIX.Entities.MTR_SCHET_OUT_ZAP bc = f;
                IXRARIX.Entities.V005_SEX ca = ServiceLocator.SexFields.GetSex(c);
                EntityProxy ce;
                if (ca == null)
                    ce = null;
                else
                    ce = ServiceLocator.Proxies.GetProxy(ca, null);
                ServiceLocator.SexSetter.SetSex(bc, (IXRARIX.Entities.V005_SEX)ce);

                // The representative's sex is copied separately from the patient's, using the same
                // null-or-proxy pattern.
                IXRARIX.Entities.MTR_SCHET_OUT_ZAP be = f;
                IXRARIX.Entities.V005_SEX cf = ServiceLocator.SexFields.GetRepresentativeSex(c);
                EntityProxy cg;
                if (cf == null)
                    cg = null;
                else
                    cg = ServiceLocator.Proxies.GetProxy(cf, null);
                ServiceLocator.SexSetter.SetRepresentativeSex(be, (IXRARIX.Entities.V005_SEX)cg);

                // Only `OMS_SCHET_ZAP` records carry their own ENP; for any other subtype `n` is
                // null and the first ENP source is skipped.
                IXRARIX.Entities.OMS_SCHET_ZAP n = c as IXRARIX.Entities.OMS_SCHET_ZAP;

                // ENP is taken from the first source that has it: the record's own ENP, then the
                // register policy's ENP, then NPOLIS when the record's policy type code is 3 and
                // NPOLIS is exactly 16 characters. Otherwise an empty string is written. The
                // register step here ignores the company setting. Example: non-OMS record,
                // register ENP empty, code 3, 16-character NPOLIS, so NPOLIS is copied.
                if (n != null && !ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.OmsZapFields.ENP(n)) && ServiceLocator.Text.Length(ServiceLocator.StringGetter.Get(ServiceLocator.OmsZapFields.ENP(n))) > 0)
                {
                    ServiceLocator.StringSetter.Set(ServiceLocator.OutZapFields.ENP(f), ServiceLocator.StringGetter.Get(ServiceLocator.OmsZapFields.ENP(n)));
                }
                else if (ServiceLocator.PolicyRegister.GetPolicy(c) != null && !ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.PolicyFields.ENP(ServiceLocator.PolicyRegister.GetPolicy(c))) && ServiceLocator.Text.Length(ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.ENP(ServiceLocator.PolicyRegister.GetPolicy(c)))) > 0)
                {
                    ServiceLocator.StringSetter.Set(ServiceLocator.OutZapFields.ENP(f), ServiceLocator.StringGetter.Get(ServiceLocator.PolicyFields.ENP(ServiceLocator.PolicyRegister.GetPolicy(c))));
                }
                else if (ServiceLocator.PolicyTypes.GetVpolis(c) != null && ServiceLocator.IntGetter.Get(ServiceLocator.DictionaryFields.CODE(ServiceLocator.PolicyTypes.GetVpolis(c))) == 3 && !ServiceLocator.FieldCheck.IsEmpty(ServiceLocator.ZapFields.NPOLIS(c)) && ServiceLocator.Text.Length(ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NPOLIS(c))) == 16)
                {
                    ServiceLocator.StringSetter.Set(ServiceLocator.OutZapFields.ENP(f), ServiceLocator.StringGetter.Get(ServiceLocator.ZapFields.NPOLIS(c)));
                }
                else
                {
                    ServiceLocator.StringSetter.Set(ServiceLocator.OutZapFields.ENP(f), "");
                }

                // The insurer is set only when `c` has one, so `f` keeps its initial value
                // otherwise.
                if (ServiceLocator.Insurers.GetSmo(c) != null)
                    ServiceLocator.InsurerSetter.SetSmo(f, (IXRARIX.Entities.F002_SMO)ServiceLocator.Proxies.GetTypedProxy(ServiceLocator.Insurers.GetSmo(c), null));

                // Copies four attributes by `SCHET_ZAP` attribute identifiers; the same
                // identifiers are used on both the source and the output entity.
                ServiceLocator.AttributeSetter.Set(f, IXRARIX.Entities.SCHET_ZAP.siaST_OKATO, ServiceLocator.AttributeGetter.Get(c, IXRARIX.Entities.SCHET_ZAP.siaST_OKATO));
                ServiceLocator.AttributeSetter.Set(f, IXRARIX.Entities.SCHET_ZAP.siaVNOV_D, ServiceLocator.AttributeGetter.Get(c, IXRARIX.Entities.SCHET_ZAP.siaVNOV_D));
                ServiceLocator.AttributeSetter.Set(f, IXRARIX.Entities.SCHET_ZAP.siaDOST, ServiceLocator.AttributeGetter.Get(c, IXRARIX.Entities.SCHET_ZAP.siaDOST));
                ServiceLocator.AttributeSetter.Set(f, IXRARIX.Entities.SCHET_ZAP.siaDOST_P, ServiceLocator.AttributeGetter.Get(c, IXRARIX.Entities.SCHET_ZAP.siaDOST_P));

                // Stays null when `c` has no accomplished link, and each case mapping below then
                // receives null.
                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished = null;

                if (ServiceLocator.AccomplishedLinks.GetAccomplished(c) != null)
                {
                    // The accomplished case is mapped with the false flag. It is then pointed at a
                    // typed proxy of `f` and at `d` as resolved through `GetTheSameObjectEx`.
                    accomplished = ServiceLocator.AccomplishedMapper.Map(a, e, ServiceLocator.AccomplishedLinks.GetAccomplished(c), false);

                    ServiceLocator.AccomplishedSetter.SetOutZap(accomplished, (IXRARIX.Entities.MTR_SCHET_OUT_ZAP)ServiceLocator.Proxies.GetTypedProxy(f, null));
                    ServiceLocator.SchetLinks.SetSchet(accomplished, IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.SCHET>(d));
                }

                // Each case of `c` is mapped into `f` together with the accomplished case, so the
                // accomplished case must exist before this loop runs.
                foreach (IXRARIX.Entities.OMS_SCHET_SLUCH lCase in ServiceLocator.ZapLinks.GetCases(c))
                {
                    ServiceLocator.CaseMapper.MapCase(a, e, f, lCase, accomplished);
                }
                // `f` is attached to the bill and appended to its outgoing list only after all
                // cases are mapped, so `d` never lists a partly built record.
                ServiceLocator.OutZapLinks.SetSchet(f, IXRARIX.Entities.IESExtensions.GetTheSameObjectEx<IXRARIX.Entities.SCHET>(d));
                ServiceLocator.OutZapLists.Add(ServiceLocator.OutSchets.GetOutZaps(d), f);

                return f;
            }
            // Skipped records produce no entity and no log entry.
            return null;
        }
    }
}
