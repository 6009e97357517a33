/*
 * Builds the list of attribute paths to load for a SCHET_ZAP record, and makes a new MTR_SCHET_OUT
 * record from an existing one. BuildSchetLoadPaths returns an AttributeList that starts with all
 * attributes of the record itself. It then adds paths into its SCHET_SLUCH children and their
 * nested collections, the insurer and the last insurance affiliation. CopySchetOut reads each
 * source field through a Services2 reader, passes it through a formatter or converter, and writes
 * the result into a freshly created entity. It also stamps the current time and stores two values
 * supplied by the caller.
 */
using System;
using GEst.Expression;

namespace Billing.Accomplished
{
    /// <summary>
    /// Both members shown are static, so they use no instance state of the handler.
    /// </summary>
    internal class AccomplishedCaseMapper : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Paths are appended one by one to a single list. Each Path names a chain of links
        /// starting at SCHET_ZAP, and most chains end with PathSegment.All instead of a single
        /// attribute.
        /// </summary>
        private static AttributeList BuildSchetLoadPaths()
        {
            AttributeList obj = new AttributeList();
            // Root segment: all attributes of the SCHET_ZAP record itself, added before any
            // related records.
            Services2.SegmentAppender.Append(obj, ExpressionRoot.PathSegment.All);
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, ExpressionRoot.PathSegment.All));
            // These three KSG paths end with an AccomplishedFilter instead of PathSegment.All. The
            // filter applies to the KSG link and to its sicKslps and sicKsgCrits collections.
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, new AccomplishedFilter()));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKslps, new AccomplishedFilter()));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKsgCrits, new AccomplishedFilter()));
            // An EntityReference by type name inserts a step of type IES.OMS_SCHET_SLUCH between
            // the collection and the segment that follows, here all attributes and, in the next
            // path, sicMtrSchetSluchs.
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), IXRARIX.Entities.OMS_SCHET_SLUCH.sicMtrSchetSluchs));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks, ExpressionRoot.PathSegment.All));
            // Follows sanctions through their medical act sanction to its medical act, one named
            // link per step rather than all attributes.
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks, IXRARIX.Entities.SCHET_SLUCH_SANK.silMedicalActSanks, IXRARIX.Entities.MEDICAL_ACT_SANKS.sipMedicalAct));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks, IXRARIX.Entities.SCHET_SLUCH_SANK.sicSchetSluchSankExps, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchConss, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUslNaprs, ExpressionRoot.PathSegment.All));
            // The oncology branch is listed level by level. Each deeper path repeats the full
            // chain from sicSchetSluchs, reaching five links for the drug dates.
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkProts, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, IXRARIX.Entities.SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_USL"), ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, IXRARIX.Entities.SCHET_USL.sicMrUslNs, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, IXRARIX.Entities.SCHET_USL.sicSchetUslMedDevs, ExpressionRoot.PathSegment.All));
            // Only three named attributes of the act item are requested. The next path is a chain
            // through its errors to the deny reason.
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaFineSum));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaRetentionSum));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors, IXRARIX.Entities.ACT_ITEM_ERROR.sipExpertiseError, IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason));
            // From here on the paths start from other links of SCHET_ZAP rather than its
            // SCHET_SLUCH children: the accomplished case link, the insurer and its TFOMS, the
            // invoice, the policy type and the last insurance affiliation.
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, ExpressionRoot.PathSegment.All));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.sipF001Tfoms, IXRARIX.Entities.F001_TFOMS.siaTF_OKATO));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipSchet, new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipDISP));
            // This path starts with a type step on the root itself, so SMO_OK is named on the
            // record as IES.OMS_SCHET_ZAP.
            Services2.PathAppender.Append(obj, new Path(new EntityTypeLookup.EntityReference("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.OMS_SCHET_ZAP.siaSMO_OK));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipVPOLIS, IXRARIX.Entities.F008_OMS_TYPE.siaIDDOC));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipFrzlPolicyItem, IXRARIX.Entities.FRZL_POLICY_ITEM.siaOkato));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaTfomsCode));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaEnpNumber));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaPolicyNumber));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaPolicySeria));
            Services2.PathAppender.Append(obj, new Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaPolicyType));
            // The list holds 40 entries: the root segment plus 39 paths, in the order appended
            // above.
            return obj;
        }

        /// <summary>
        /// Creates a new IES.MTR_SCHET_OUT and fills it from the source. Every write goes to the
        /// new entity, and the source is only read. ystAbs and stgID are written as given, with no
        /// range check.
        /// </summary>
        private static IXRARIX.Entities.MTR_SCHET_OUT CopySchetOut(IXRARIX.Entities.MTR_SCHET_OUT from, int ystAbs, int stgID)
        {
            // The cast throws InvalidCastException if the factory returns an object that is not an
            // MTR_SCHET_OUT.
            IXRARIX.Entities.MTR_SCHET_OUT to = (IXRARIX.Entities.MTR_SCHET_OUT)Services2.EntityFactory.Create("IES.MTR_SCHET_OUT", true);
            // Dates and text are copied by formatting the source value and writing the result, so
            // the copy holds the formatter's output rather than the raw value.
            Services2.DateWriter.Write(Services2.DateFieldsA.First(to), Services2.DateFormatter.Format(Services2.DateFieldsA.First(from)));
            Services2.DateWriter.Write(Services2.DateFieldsB.First(to), Services2.DateFormatter.Format(Services2.DateFieldsB.First(from)));
            Services2.DateWriter.Write(Services2.DateFieldsB.Second(to), Services2.DateFormatter.Format(Services2.DateFieldsB.Second(from)));
            Services2.StringWriter2.Write(Services2.TextFields.First(to), Services2.StringFormatter.Format(Services2.TextFields.First(from)));
            Services2.StringWriter2.Write(Services2.TextFields.Second(to), Services2.StringFormatter.Format(Services2.TextFields.Second(from)));
            Services2.IntWriter.Write(Services2.IntFieldsA.First(to), Services2.IntConverter.Convert(Services2.IntFieldsA.First(from)));
            Services2.DateWriter.Write(Services2.DateFieldsB.Third(to), Services2.DateFormatter.Format(Services2.DateFieldsB.Third(from)));
            Services2.DateWriter.Write(Services2.DateFieldsA.Second(to), Services2.DateFormatter.Format(Services2.DateFieldsA.Second(from)));
            // ystAbs goes into the first int field of group B, in place of any source value.
            Services2.IntWriter.Write(Services2.IntFieldsB.First(to), ystAbs);
            // The clock is read once, so the two stamps below agree. With a reading of 14:35 on
            // some day, Third gets that day at midnight and Fourth gets 14:35 on the same day.
            System.DateTime d = Services2.Clock.Now();
            Services2.StringWriter2.Write(Services2.TextFields.Third(to), d.Date);
            Services2.StringWriter2.Write(Services2.TextFields.Fourth(to), d);
            // The first three amounts are copied only when set in the source. A null leaves the
            // new entity's field as the factory created it.
            if (!Services2.NullCheck.IsNull(Services2.AmountFields.First(from)))
            {
                Services2.DecimalWriter.Write(Services2.AmountFields.First(to), Services2.DecimalConverter.Convert(Services2.AmountFields.First(from)));
            }

            if (!Services2.NullCheck.IsNull(Services2.AmountFields.Second(from)))
            {
                Services2.DecimalWriter.Write(Services2.AmountFields.Second(to), Services2.DecimalConverter.Convert(Services2.AmountFields.Second(from)));
            }

            if (!Services2.NullCheck.IsNull(Services2.AmountFields.Third(from)))
            {
                Services2.DecimalWriter.Write(Services2.AmountFields.Third(to), Services2.DecimalConverter.Convert(Services2.AmountFields.Third(from)));
            }

            // stgID goes into the second int field of group A, in place of any source value.
            Services2.IntWriter.Write(Services2.IntFieldsA.Second(to), stgID);
            Services2.SchetLinkWriter.Set(to, Services2.SchetLinkReader.Get(from) == null ? ResultModel.Loader.Load<IXRARIX.Entities.MTR_SCHET_OUT>(from, (LoadOptions)null) : ResultModel.Loader.Load<IXRARIX.Entities.SCHET>(Services2.SchetLinkReader.Get(from), (LoadOptions)null));
            Services2.DateWriter.Write(Services2.DateFieldsB.Fourth(to), Services2.DateFormatter.Format(Services2.DateFieldsB.Fourth(from)));
            // The third int field of group A is set to 0 on the copy, whatever the source holds.
            Services2.IntWriter.Write(Services2.IntFieldsA.Third(to), 0);
            // Unlike the first three amounts, a null fourth amount is not skipped but written to
            // the copy as 0.
            Services2.DecimalWriter.Write(Services2.AmountFields.Fourth(to), Services2.NullCheck.IsNull(Services2.AmountFields.Fourth(from)) ? decimal.Zero : Services2.DecimalConverter.Convert(Services2.AmountFields.Fourth(from)));
            // The fifth amount has no null check, so a null source value is passed straight to
            // DecimalConverter.
            Services2.DecimalWriter.Write(Services2.AmountFields.Fifth(to), Services2.DecimalConverter.Convert(Services2.AmountFields.Fifth(from)));
            Services2.DateWriter.Write(Services2.DateFieldsB.Fifth(to), Services2.DateFormatter.Format(Services2.DateFieldsB.Fifth(from)));
            if (Services2.ContactReader.Get(from) != null)
            {
                Services2.ContactWriter.Set(to, ResultModel.Loader.Load<IXRARIX.Entities.WORKER>(Services2.ContactReader.Get(from), (LoadOptions)null));
            }
            Services2.ContactWriter.Set(to, Services2.ContactReader.Get(from));
            // The number field is the last value copied. It is formatted before writing, as the
            // text fields are.
            Services2.NumberWriter.Write(Services2.NumberFields.First(to), Services2.NumberFormatter.Format(Services2.NumberFields.First(from)));
            return to;
        }
    }

}
