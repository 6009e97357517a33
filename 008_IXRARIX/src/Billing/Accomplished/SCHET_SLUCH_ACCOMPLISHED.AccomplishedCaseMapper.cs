/*
 * Creates a new SCHET_SLUCH_ACCOMPLISHED record by cloning, copies field values onto it from an
 * existing source record, and then points the source's listed child items at the new record.
 * Reference fields are copied as entities, and optional scalar fields only when the source value
 * is non-empty. The withError flag chooses how the sum fields are filled: copied as they are, or
 * rebuilt from zero. The process log shared with the caller gets one Created entry for the new
 * record and one Changed entry for each child item that is linked to it.
 */
using System.Collections.Generic;

using RaldaVia.Common;
using RaldaVia.Tools;
using IXRARIX.Entities;

namespace Billing.Accomplished
{
   /// <summary>
   /// Only a static member is shown and the class holds no fields, so callers use
   /// CopyAccomplishedCase without creating an instance.
   /// </summary>
   internal class AccomplishedCaseMapper : ProcessCore.ProcessHandlerBase
   {
      /// <summary>
      /// Create SCHET_SLUCH_ACCOMPLISHED
      /// </summary>
      public static IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED CopyAccomplishedCase(Cloning.CloneParams _cloneParams, RaldaVia.Common.Process _process, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED _source, bool withError = false
)
      { 
         // The caller's clone parameters decide how the new instance starts out. It is logged as
         // created before any field is written or any child item is linked, so the Created entry
         // always comes before the Changed entries for the same process.
         SCHET_SLUCH_ACCOMPLISHED newSCHET_SLUCH_ACCOMPLISHED = (SCHET_SLUCH_ACCOMPLISHED)global::Services2.EntityLoader.CloneInstance(_cloneParams, "IES.SCHET_SLUCH_ACCOMPLISHED", true);
         Services2.ProcessLog.Add(_process, Services2.ProcessLogMessages.Created(newSCHET_SLUCH_ACCOMPLISHED));
         // The ID date is copied with no emptiness check, unlike the optional fields below, so it
         // is written even when the source value is empty.
         Services2.DateWriter.SetValue(Services2.DateService.ID(newSCHET_SLUCH_ACCOMPLISHED), Services2.DateFormatter.Format(Services2.DateService.ID(_source)));

         // Each reference field follows the same pattern: a null source reference is passed as
         // null to the setter. Any other reference first goes through SetEntityContext with a null
         // context, and its result is what gets set.
         IXRARIX.Entities.V006_MEDICAL_TERMS medicalTerm = Services2.MedicalTermsQuery.MEDICAL_TERM(_source);
         Services2.MedicalTermsWriter.SetMEDICAL_TERM(newSCHET_SLUCH_ACCOMPLISHED, medicalTerm is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.V006_MEDICAL_TERMS>(medicalTerm, null)
);
         IXRARIX.Entities.V008_MEDICAL_TYPE medicalType = Services2.MedicalTypeQuery.MEDICAL_TYPE(_source);
         Services2.MedicalTypeWriter.SetMEDICAL_TYPE(newSCHET_SLUCH_ACCOMPLISHED, medicalType is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.V008_MEDICAL_TYPE>(medicalType, null)
);
         IXRARIX.Entities.V014_MEDICAL_FORM medicalForm = Services2.MedicalFormQuery.MEDICAL_FORM(_source);
         Services2.MedicalFormWriter.SetMEDICAL_FORM(newSCHET_SLUCH_ACCOMPLISHED, medicalForm is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.V014_MEDICAL_FORM>(medicalForm, null)
);
         IXRARIX.Entities.F003_MO mo = Services2.MedicalOrgQuery.MO(_source);
         Services2.MedicalOrgWriter.SetMO(newSCHET_SLUCH_ACCOMPLISHED, mo is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.F003_MO>(mo, null)
);
         // Optional scalars are written only when the source value is non-empty. When the source
         // is empty, the target keeps whatever CloneInstance gave it instead of being overwritten.
         if (!Services2.NullCheck.IsEmpty(Services2.StringQuery.MO_UTT(_source)))
         { 
            Services2.StringWriter2.SetValue(Services2.StringQuery.MO_UTT(newSCHET_SLUCH_ACCOMPLISHED), Services2.StringFormatter.Format(Services2.StringQuery.MO_UTT(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.NumberQuery.MO_ATTACHED(_source)))
         { 
            Services2.NumberWriter.SetValue(Services2.NumberQuery.MO_ATTACHED(newSCHET_SLUCH_ACCOMPLISHED), Services2.NumberFormatter.Format(Services2.NumberQuery.MO_ATTACHED(_source)));
         }
         IXRARIX.Entities.F003_MO podr = Services2.MedicalOrgQuery.PODR(_source);
         Services2.MedicalOrgWriter.SetPODR(newSCHET_SLUCH_ACCOMPLISHED, podr is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.F003_MO>(podr, null)
);
         if (!Services2.NullCheck.IsEmpty(Services2.StringQuery.MO_BENEF(_source)))
         { 
            Services2.StringWriter2.SetValue(Services2.StringQuery.MO_BENEF(newSCHET_SLUCH_ACCOMPLISHED), Services2.StringFormatter.Format(Services2.StringQuery.MO_BENEF(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.StringQuery.MO_ORD(_source)))
         { 
            Services2.StringWriter2.SetValue(Services2.StringQuery.MO_ORD(newSCHET_SLUCH_ACCOMPLISHED), Services2.StringFormatter.Format(Services2.StringQuery.MO_ORD(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.NumberQuery.MO_REF(_source)))
         { 
            Services2.NumberWriter.SetValue(Services2.NumberQuery.MO_REF(newSCHET_SLUCH_ACCOMPLISHED), Services2.NumberFormatter.Format(Services2.NumberQuery.MO_REF(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.NumberQuery.MO_REF_UTT(_source)))
         { 
            Services2.NumberWriter.SetValue(Services2.NumberQuery.MO_REF_UTT(newSCHET_SLUCH_ACCOMPLISHED), Services2.NumberFormatter.Format(Services2.NumberQuery.MO_REF_UTT(_source)));
         }
         // RESULT and OUTCOME use the same null-passing reference pattern as the fields above.
         IXRARIX.Entities.V009_RESULT result = Services2.ResultQuery.RESULT(_source);
         Services2.ResultWriter.SetRESULT(newSCHET_SLUCH_ACCOMPLISHED, result is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.V009_RESULT>(result, null)
);
         IXRARIX.Entities.V012_OUTCOME outcome = Services2.OutcomeQuery.OUTCOME(_source);
         Services2.OutcomeWriter.SetOUTCOME(newSCHET_SLUCH_ACCOMPLISHED, outcome is null ? null : ResultModel.EntityContext.SetEntityContext<IXRARIX.Entities.V012_OUTCOME>(outcome, null)
);
         // DOC_CON is guarded, unlike the ID date copied earlier, so an empty source date leaves
         // the cloned value untouched.
         if (!Services2.NullCheck.IsEmpty(Services2.DateService.DOC_CON(_source)))
         { 
            Services2.DateWriter.SetValue(Services2.DateService.DOC_CON(newSCHET_SLUCH_ACCOMPLISHED), Services2.DateFormatter.Format(Services2.DateService.DOC_CON(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.NumberQuery.MO_OFFER(_source)))
         { 
            Services2.NumberWriter.SetValue(Services2.NumberQuery.MO_OFFER(newSCHET_SLUCH_ACCOMPLISHED), Services2.NumberFormatter.Format(Services2.NumberQuery.MO_OFFER(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.NumberQuery.MO_EXAM(_source)))
         { 
            Services2.NumberWriter.SetValue(Services2.NumberQuery.MO_EXAM(newSCHET_SLUCH_ACCOMPLISHED), Services2.NumberFormatter.Format(Services2.NumberQuery.MO_EXAM(_source)));
         }
         if (!Services2.NullCheck.IsEmpty(Services2.NumberQuery.MO_APPROVED(_source)))
         { 
            Services2.NumberWriter.SetValue(Services2.NumberQuery.MO_APPROVED(newSCHET_SLUCH_ACCOMPLISHED), Services2.NumberFormatter.Format(Services2.NumberQuery.MO_APPROVED(_source)));
         }
            
         // In the withError path, COMENTSL and COMENTSL2 are reset to zero and TARIFF_CALCULATED
         // is set to 2 instead of being copied. COMENTSL is then rebuilt as the total of the
         // source's non-empty SUM_COMENTSL_ADD fields.
         if (withError)
         { 
            Services2.DecimalWriter.SetValue(Services2.SumQuery.COMENTSL(newSCHET_SLUCH_ACCOMPLISHED), decimal.Zero);
            Services2.DecimalWriter.SetValue(Services2.SumQuery.COMENTSL2(newSCHET_SLUCH_ACCOMPLISHED), decimal.Zero);
            Services2.IntWriter.SetValue(Services2.IntQuery.TARIFF_CALCULATED(newSCHET_SLUCH_ACCOMPLISHED), 2);
            // Each of the three blocks re-reads COMENTSL from the new record before adding to it,
            // so the additions accumulate in order. For example, with ADD = 10, ADD2 empty and
            // ADD3 = 5, COMENTSL goes 0 + 10 = 10, then the ADD2 block is skipped, then 10 + 5 =
            // 15. Each non-empty ADD value is also copied onto the new record.
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.SUM_COMENTSL_ADD(_source)))
            { 
               DecimalValue SUM_COM2 = Services2.SumQuery.COMENTSL(newSCHET_SLUCH_ACCOMPLISHED);
               Services2.DecimalWriter.SetValue(SUM_COM2, Services2.DecimalOps.SumOfNotEmpty(
               Services2.DecimalConverter.ToDecimal(SUM_COM2)
               ,Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD(_source))
               ));
               Services2.DecimalWriter.SetValue(Services2.SumQuery.SUM_COMENTSL_ADD(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD(_source)));
            }
            // This block adds onto the total already written by the previous block, not onto zero.
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.SUM_COMENTSL_ADD2(_source)))
            { 
               DecimalValue SUM_COM3 = Services2.SumQuery.COMENTSL(newSCHET_SLUCH_ACCOMPLISHED);
               Services2.DecimalWriter.SetValue(SUM_COM3, Services2.DecimalOps.SumOfNotEmpty(
               Services2.DecimalConverter.ToDecimal(SUM_COM3)
               ,Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD2(_source))
               ));
               Services2.DecimalWriter.SetValue(Services2.SumQuery.SUM_COMENTSL_ADD2(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD2(_source)));
            }
            // After this block, COMENTSL holds the sum of every non-empty ADD field, or stays at
            // zero when all three are empty.
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.SUM_COMENTSL_ADD3(_source)))
            { 
               DecimalValue SUM_COM4 = Services2.SumQuery.COMENTSL(newSCHET_SLUCH_ACCOMPLISHED);
               Services2.DecimalWriter.SetValue(SUM_COM4, Services2.DecimalOps.SumOfNotEmpty(
               Services2.DecimalConverter.ToDecimal(SUM_COM4)
               ,Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD3(_source))
               ));
               Services2.DecimalWriter.SetValue(Services2.SumQuery.SUM_COMENTSL_ADD3(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD3(_source)));
            }
         }
         else
         { 
            // Outside the withError path, the sums and TARIFF_CALCULATED are copied as they are,
            // field by field, whenever the source value is non-empty. Nothing is recomputed, so
            // COMENTSL may differ from the sum of the ADD fields.
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.COMENTSL(_source)))
            { 
               Services2.DecimalWriter.SetValue(Services2.SumQuery.COMENTSL(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.COMENTSL(_source)));
            }
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.SUM_COMENTSL_ADD(_source)))
            { 
               Services2.DecimalWriter.SetValue(Services2.SumQuery.SUM_COMENTSL_ADD(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD(_source)));
            }
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.SUM_COMENTSL_ADD2(_source)))
            { 
               Services2.DecimalWriter.SetValue(Services2.SumQuery.SUM_COMENTSL_ADD2(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD2(_source)));
            }
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.SUM_COMENTSL_ADD3(_source)))
            { 
               Services2.DecimalWriter.SetValue(Services2.SumQuery.SUM_COMENTSL_ADD3(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.SUM_COMENTSL_ADD3(_source)));
            }
            if (!Services2.NullCheck.IsEmpty(Services2.IntQuery.TARIFF_CALCULATED(_source)))
            { 
               Services2.IntWriter.SetValue(Services2.IntQuery.TARIFF_CALCULATED(newSCHET_SLUCH_ACCOMPLISHED), Services2.IntConverter.GetIntValue(Services2.IntQuery.TARIFF_CALCULATED(_source)));
            }
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.COMENTSL2(_source)))
            { 
               Services2.DecimalWriter.SetValue(Services2.SumQuery.COMENTSL2(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.COMENTSL2(_source)));
            }
            // METOD_CALCULATION is copied only in this branch. In the withError path the new
            // record keeps its cloned value.
            if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.METOD_CALCULATION(_source)))
            { 
               Services2.DecimalWriter.SetValue(Services2.SumQuery.METOD_CALCULATION(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.METOD_CALCULATION(_source)));
            }
         }
         // COMENT_OSN sits outside the withError branches, so it is copied in both paths when the
         // source value is non-empty.
         if (!Services2.NullCheck.IsEmpty(Services2.SumQuery.COMENT_OSN(_source)))
         { 
            Services2.DecimalWriter.SetValue(Services2.SumQuery.COMENT_OSN(newSCHET_SLUCH_ACCOMPLISHED), Services2.DecimalConverter.ToDecimal(Services2.SumQuery.COMENT_OSN(_source)));
         }
         // Each item in the source's MEDICAL_EXPERTISE_ITEM list goes through SetEntityContext.
         // The returned item is passed to SetCase together with the new record and is then logged
         // as changed.
         IEnumerator<Evaluation.EntityItem> eMEDICAL_EXPERTISE_ITEMIterator = Services2.EnumeratorFactory.Create(Services2.ItemListQuery.MEDICAL_EXPERTISE_ITEM(_source));
         // The try/finally disposes the enumerator even if SetCase or logging throws partway
         // through the list.
         try
         { 
            while(Services2.EnumeratorOps.MoveNext(eMEDICAL_EXPERTISE_ITEMIterator))
            { 
               MEDICAL_EXPERTISE_ITEM medExpItem = ResultModel.EntityContext.SetEntityContext<MEDICAL_EXPERTISE_ITEM>((MEDICAL_EXPERTISE_ITEM)(object)eMEDICAL_EXPERTISE_ITEMIterator.Current, null);
               Services2.ExpertiseItemWriter.SetCase(medExpItem, ResultModel.EntityContext.SetEntityContext<SCHET_SLUCH_ACCOMPLISHED>(newSCHET_SLUCH_ACCOMPLISHED, null));
               Services2.ProcessLog.Add(_process, Services2.ProcessLogMessages.Changed(medExpItem));
            } 
         }
         finally
         { 
            // The null check guards the case where EnumeratorFactory.Create returns no enumerator.
            if (eMEDICAL_EXPERTISE_ITEMIterator != null)
            { 
               Services2.EnumeratorDisposer.Dispose(eMEDICAL_EXPERTISE_ITEMIterator);
            }
         }
         // Request items are handled like expertise items, plus one nested step: each request
         // item's own error list is walked as well.
         IEnumerator<Evaluation.EntityItem> eMEDICAL_REQUEST_ITEMIterator = Services2.EnumeratorFactory.Create(Services2.ItemListQuery.MEDICAL_REQUEST_ITEM(_source));
         try
         { 
            while(Services2.EnumeratorOps.MoveNext(eMEDICAL_REQUEST_ITEMIterator))
            { 
               // The original cast item is kept alongside the SetEntityContext result. The error
               // list below is read from this original item, while SetCase and the log use the
               // result.
               MEDICAL_REQUEST_ITEM medReqItem = (MEDICAL_REQUEST_ITEM)(object)eMEDICAL_REQUEST_ITEMIterator.Current;
               IXRARIX.Entities.MEDICAL_REQUEST_ITEM medReqItemNew = ResultModel.EntityContext.SetEntityContext<MEDICAL_REQUEST_ITEM>(medReqItem, null);
               Services2.RequestItemWriter.SetCase(medReqItemNew, ResultModel.EntityContext.SetEntityContext<SCHET_SLUCH_ACCOMPLISHED>(newSCHET_SLUCH_ACCOMPLISHED, null));
               Services2.ProcessLog.Add(_process, Services2.ProcessLogMessages.Changed(medReqItemNew));

               // Each error under a request item is linked directly to the new record, not to its
               // request item. Each one gets its own Changed log entry.
               IEnumerator<Evaluation.EntityItem> eMEDICAL_ERRORIterator = Services2.EnumeratorFactory.Create(Services2.ErrorListQuery.MEDICAL_ERROR(medReqItem));
               // This inner finally disposes the error enumerator before the outer loop moves on
               // to the next request item. That happens even if an error-level SetCase throws.
               try
               { 
                  while(Services2.EnumeratorOps.MoveNext(eMEDICAL_ERRORIterator))
                  { 
                     IXRARIX.Entities.MEDICAL_ERROR medErrItemNew = ResultModel.EntityContext.SetEntityContext<MEDICAL_ERROR>((MEDICAL_ERROR)(object)eMEDICAL_ERRORIterator.Current, null);
                     Services2.ErrorWriter.SetCase(medErrItemNew, ResultModel.EntityContext.SetEntityContext<SCHET_SLUCH_ACCOMPLISHED>(newSCHET_SLUCH_ACCOMPLISHED, null));
                     Services2.ProcessLog.Add(_process, Services2.ProcessLogMessages.Changed(medErrItemNew));
                  }
               }
               finally
               { 
                  if (eMEDICAL_ERRORIterator != null)
                  { 
                     Services2.EnumeratorDisposer.Dispose(eMEDICAL_ERRORIterator);
                  }
               }
            }
         }
         finally
         { 
            // The outer request-item enumerator is disposed last, after all of its nested error
            // enumerators have already been disposed.
            if (eMEDICAL_REQUEST_ITEMIterator != null)
            { 
               Services2.EnumeratorDisposer.Dispose(eMEDICAL_REQUEST_ITEMIterator);
            }
         }
         // None of the field writes change the source record. Its listed child items have been
         // passed to SetCase with this returned record.
         return newSCHET_SLUCH_ACCOMPLISHED;
      }
   }
}
