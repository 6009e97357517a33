/*
 * Builds a new accomplished-case entity from an existing one, field by field, and registers it and
 * its dependent records with a process. The single static method creates the target through the
 * entity factory, adds it to the process, then transfers reference, date, integer, text and amount
 * fields from the source. The amount block has two paths: a normal copy, or a refused mode that
 * zeroes the payable amounts and rebuilds the total from sanctions. Finally it copies the source's
 * expertise items, request items and each request's errors, links every copy to the case, and adds
 * each one to the same process.
 */
using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace MedicalBilling {
    /// <summary>
    /// Only a static method is declared here, so nothing inherited from ProcessBase is touched by
    /// the copy itself.
    /// </summary>
    internal class AccomplishedCaseCopier : ValidationCore.ProcessBase {
        /// <summary>
        /// Returns the new case; with markAsRefused false every amount and status present on the
        /// source is carried over, with it true the amounts follow the refused rules further down.
        /// </summary>
        public static SCHET_SLUCH_ACCOMPLISHED CopyAccomplishedCase(ImportContext context, Process process, SCHET_SLUCH_ACCOMPLISHED source, bool markAsRefused = false) {
            // The factory is given the context and the type name, and its result is cast, so a
            // type name that produces another entity type fails here with an invalid cast.
            SCHET_SLUCH_ACCOMPLISHED target = (SCHET_SLUCH_ACCOMPLISHED)BillingServices.EntityFactory.Create(context, "IES.SCHET_SLUCH_ACCOMPLISHED", true);
            // The target joins the process before any field is set, so the process item and every
            // later write refer to the same object.
            BillingServices.ProcessItemAdder.Add(process, BillingServices.TaskItemConverter.FromCase(target));
            // The comment text is copied without a null check, whereas the note field further down
            // is copied only when present.
            BillingServices.PropertySetter.SetText(BillingServices.CaseTextFields.Comment(target), BillingServices.Stringifier.GetText(BillingServices.CaseTextFields.Comment(source)));
            // Reference fields use the null-conditional operator: a missing source value passes
            // null to the setter instead of throwing, and a present one is passed through Copy
            // before it is attached.
            BillingServices.TermsSetter.Set(target, BillingServices.TermsGetter.Get(source)?.Copy<V006_MEDICAL_TERMS>(null));
            BillingServices.MedicalTypeSetter.Set(target, BillingServices.MedicalTypeGetter.Get(source)?.Copy<V008_MEDICAL_TYPE>(null));
            BillingServices.MedicalFormSetter.Set(target, BillingServices.MedicalFormGetter.Get(source)?.Copy<V014_MEDICAL_FORM>(null));
            BillingServices.MoSetter.SetFirstMo(target, BillingServices.MoGetter.GetFirstMo(source)?.Copy<F003_MO>(null));
            // Each scalar field is written only when the source value is not null, so a null in
            // the source leaves the target with whatever value the factory gave it.
            if (!BillingServices.NullChecker.IsNull(BillingServices.DateFields.First(source))) {
                BillingServices.DateSetter.Set(BillingServices.DateFields.First(target), BillingServices.DateGetter.Get(BillingServices.DateFields.First(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.IntFields.First(source))) {
                BillingServices.StopListCounter.Set(BillingServices.IntFields.First(target), BillingServices.IntGetter.Get(BillingServices.IntFields.First(source)));
            }
            BillingServices.MoSetter.SetSecondMo(target, BillingServices.MoGetter.GetSecondMo(source)?.Copy<F003_MO>(null));
            if (!BillingServices.NullChecker.IsNull(BillingServices.DateFields.Second(source))) {
                BillingServices.DateSetter.Set(BillingServices.DateFields.Second(target), BillingServices.DateGetter.Get(BillingServices.DateFields.Second(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.DateFields.Third(source))) {
                BillingServices.DateSetter.Set(BillingServices.DateFields.Third(target), BillingServices.DateGetter.Get(BillingServices.DateFields.Third(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.IntFields.Second(source))) {
                BillingServices.StopListCounter.Set(BillingServices.IntFields.Second(target), BillingServices.IntGetter.Get(BillingServices.IntFields.Second(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.IntFields.Third(source))) {
                BillingServices.StopListCounter.Set(BillingServices.IntFields.Third(target), BillingServices.IntGetter.Get(BillingServices.IntFields.Third(source)));
            }
            // Result and outcome references follow the same pattern: they are copied when present
            // and set to null when absent.
            BillingServices.ResultSetter.Set(target, BillingServices.ResultGetter.Get(source)?.Copy<V009_RESULT>(null));
            BillingServices.OutcomeSetter.Set(target, BillingServices.OutcomeGetter.Get(source)?.Copy<V012_OUTCOME>(null));
            if (!BillingServices.NullChecker.IsNull(BillingServices.CaseTextFields.Note(source))) {
                BillingServices.PropertySetter.SetText(BillingServices.CaseTextFields.Note(target), BillingServices.Stringifier.GetText(BillingServices.CaseTextFields.Note(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.IntFields.Fourth(source))) {
                BillingServices.StopListCounter.Set(BillingServices.IntFields.Fourth(target), BillingServices.IntGetter.Get(BillingServices.IntFields.Fourth(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.IntFields.Fifth(source))) {
                BillingServices.StopListCounter.Set(BillingServices.IntFields.Fifth(target), BillingServices.IntGetter.Get(BillingServices.IntFields.Fifth(source)));
            }
            if (!BillingServices.NullChecker.IsNull(BillingServices.IntFields.Sixth(source))) {
                BillingServices.StopListCounter.Set(BillingServices.IntFields.Sixth(target), BillingServices.IntGetter.Get(BillingServices.IntFields.Sixth(source)));
            }
            // In refused mode, Total and Accepted are forced to zero and the status field is set
            // to 2, and Total is then rebuilt from the sanctions below; the source's Total,
            // Accepted, Other and status are never read on this path.
            if (markAsRefused) {
                BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Total(target), decimal.Zero);
                BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Accepted(target), decimal.Zero);
                BillingServices.IntSetter.Set(BillingServices.PaymentFields.Status(target), 2);
                // Each sanction that is present is added to the target's running Total and also
                // copied to the matching target field. For example, sanctions of 100 and 50 with
                // the third null give Total 0 + 100 + 50 = 150, Accepted 0, and a null third
                // sanction on the target.
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.FirstSanction(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Total(target), BillingServices.DecimalMath.Add(BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Total(target)), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.FirstSanction(source))));
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.FirstSanction(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.FirstSanction(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.SecondSanction(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Total(target), BillingServices.DecimalMath.Add(BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Total(target)), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.SecondSanction(source))));
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.SecondSanction(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.SecondSanction(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.ThirdSanction(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Total(target), BillingServices.DecimalMath.Add(BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Total(target)), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.ThirdSanction(source))));
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.ThirdSanction(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.ThirdSanction(source)));
                }
            } else {
                // Normal mode copies Total, the three sanctions, status, Accepted and Other
                // exactly as stored, each one only when it is non-null, with no arithmetic.
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.Total(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Total(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Total(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.FirstSanction(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.FirstSanction(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.FirstSanction(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.SecondSanction(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.SecondSanction(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.SecondSanction(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.ThirdSanction(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.ThirdSanction(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.ThirdSanction(source)));
                }
                // Here the status comes from PaymentStatusGetter rather than from the plain
                // IntGetter used for the other integer fields.
                if (!BillingServices.NullChecker.IsNull(BillingServices.PaymentFields.Status(source))) {
                    BillingServices.IntSetter.Set(BillingServices.PaymentFields.Status(target), BillingServices.PaymentStatusGetter.Get(BillingServices.PaymentFields.Status(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.Accepted(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Accepted(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Accepted(source)));
                }
                if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.Other(source))) {
                    BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Other(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Other(source)));
                }
            }
            // Additional sits outside both branches, so it is copied the same way whether or not
            // the case is refused.
            if (!BillingServices.NullChecker.IsNull(BillingServices.AmountFields.Additional(source))) {
                BillingServices.DecimalSetter.Set(BillingServices.AmountFields.Additional(target), BillingServices.DecimalGetter.Get(BillingServices.AmountFields.Additional(source)));
            }
            // The try/finally disposes the enumerator even if a copy, link or add call throws
            // partway through, so the underlying query does not stay open.
            IEnumerator<CalcContext> items = BillingServices.CollectionHelper.GetEnumerator(BillingServices.CaseCollections.Expertises(source));
            try {
                while (BillingServices.EnumeratorHelper.MoveNext(items)) {
                    MEDICAL_EXPERTISE_ITEM expertise = ((MEDICAL_EXPERTISE_ITEM)items.Current).Copy<MEDICAL_EXPERTISE_ITEM>(null);
                    // Each expertise copy is linked to the result of target.Copy rather than to
                    // target itself, and a separate Copy call is made on every pass of the loop.
                    BillingServices.ExpertiseLinker.Link(expertise, target.Copy<SCHET_SLUCH_ACCOMPLISHED>(null));
                    BillingServices.ProcessItemAdder.Add(process, BillingServices.TaskItemConverter.FromEntity(expertise));
                }
            } finally {
                if (items != null) {
                    BillingServices.QueryDisposer.Dispose(items);
                }
            }
            // The items variable is reused for requests; the previous enumerator has already been
            // disposed in the finally block above.
            items = BillingServices.CollectionHelper.GetEnumerator(BillingServices.CaseCollections.Requests(source));
            try {
                while (BillingServices.EnumeratorHelper.MoveNext(items)) {
                    // The original request is kept in its own variable because its error
                    // collection is read from the source request, not from the copy.
                    MEDICAL_REQUEST_ITEM request = (MEDICAL_REQUEST_ITEM)items.Current;
                    MEDICAL_REQUEST_ITEM requestCopy = request.Copy<MEDICAL_REQUEST_ITEM>(null);
                    BillingServices.RequestLinker.Link(requestCopy, target.Copy<SCHET_SLUCH_ACCOMPLISHED>(null));
                    // The request copy goes into the process before its errors, so process items
                    // appear in this order: case, all expertises, then each request followed by
                    // its own errors.
                    BillingServices.ProcessItemAdder.Add(process, BillingServices.TaskItemConverter.FromEntity(requestCopy));
                    IEnumerator<CalcContext> errors = BillingServices.CollectionHelper.GetEnumerator(BillingServices.RequestCollections.Errors(request));
                    try {
                        while (BillingServices.EnumeratorHelper.MoveNext(errors)) {
                            MEDICAL_ERROR error = ((MEDICAL_ERROR)errors.Current).Copy<MEDICAL_ERROR>(null);
                            // Errors are linked to a copy of the case target, not to the request
                            // copy they were read under.
                            BillingServices.ErrorLinker.Link(error, target.Copy<SCHET_SLUCH_ACCOMPLISHED>(null));
                            BillingServices.ProcessItemAdder.Add(process, BillingServices.TaskItemConverter.FromEntity(error));
                        }
                    } finally {
                        if (errors != null) {
                            // The inner enumerator is disposed before the outer loop moves to the
                            // next request, so at most one error query is open at any time.
                            BillingServices.QueryDisposer.Dispose(errors);
                        }
                    }
                }
            } finally {
                if (items != null) {
                    BillingServices.QueryDisposer.Dispose(items);
                }
            }
            // Only the case is returned; the expertise, request and error copies can be reached
            // only through the process they were added to.
            return target;
        }
    }
}
