/*
 * Adds to the checked view model a date-based loader for medical request items or subitems.
 * GetItems takes the date path from the company settings. It rejects the selection with a client
 * message if any selected object has no value there. Otherwise it returns itemDataName objects
 * that pass an exists condition built from the selected keys, dateBegin, dateEnd and that path,
 * and it also fails when none match. GetRequestItems maps items of either entity to request items.
 */
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities.ViewModels
{
    public abstract class RequestItemSanctionsViewModel<M, P> : BaseCheckedViewModel<M, P>
        where M : IViewModelItem<BaseObject>
        where P : struct
    {

        protected RequestItemSanctionsViewModel(IObjectDescription objectDescription, IEnumerable<BaseObject> objects, bool isDeleteItems = false, PathsCollection pc = null)
            : base(objectDescription, objects, isDeleteItems, pc)
        {
        }

        public RequestItemSanctionsViewModel(IObjectDescription objectDescription, IEnumerable<BaseObject> objects, IEnumerable<M> items, P? mainItemId, bool isDeleteItems = false, PathsCollection pc = null)
            : base(objectDescription, objects, items, mainItemId, isDeleteItems, pc) 
        {
        }

        protected List<BaseObject> GetItems(ILexem dateBegin, ILexem dateEnd, string itemDataName, PathsCollection pc)
        {
            // The path starts empty. For subitems, the link to their request item is handed to the
            // settings holder as the starting path.
            Path past = new Path();
            if (ObjectDescription.Name == "IES.MEDICAL_REQUEST_SUBITEM")
            {
                past = new Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);
            }
            Path path = CompanySettingsHolder.CurrentHolder.getPathForMedicalExpertiseItemDate(past, true);

            // Check attribute filling
            Criteria chre = new Criteria();
            // This first query looks for a selected object whose date path is null. Top = 1
            // because a single match is enough to reject.
            chre.Add(new Criterion(
                path, new ConstOperand(null)));
            chre.Add(new Criterion(
                new Path(new StepString(ObjectDescription.PrimaryKey.Name)),
                new LexemList(Objects.Select(bo => new ConstOperand(bo.PrimaryKey))),
                CriterionOperator.In));

            Query query = new Query(ObjectDescription.Name, chre);
            query.Top = 1;
            QueryResult rrrr = query.Run();

            if (rrrr.Count > 0)
            {
                throw new RaldaVia.Exceptions.ClientInformationException("Атрибут (" + Lexem.ToHRString(path, ObjectDescription) + ") не заполнен");
            }

            Criteria crhie = new Criteria();
            CriterionExists criterionExists = new CriterionExists();
            criterionExists.EntityName = ObjectDescription.Name;
            Criteria chre1 = new Criteria();
            chre1.Add(new Criterion(
                path, new ConstOperand(null), true));

            // dateBegin is compared against the same date path that passed the null check above.
            chre1.Add(new Criterion(dateBegin,
                path,
                CriterionOperator.LessThanOrEqual));

            // The Or group accepts either the dateEnd comparison or a null dateEnd, so a missing
            // end date does not exclude anything.
            Criteria crussr = new Criteria(ConditionType.Or);
            crussr.Add(new Criterion(dateEnd,
                path,
                CriterionOperator.GreaterThan));

            crussr.Add(new Criterion(dateEnd,
                new ConstOperand(null)));

            chre1.Add(crussr);
            chre1.Add(new Criterion(
                new Path(new StepString(ObjectDescription.PrimaryKey.Name)),
                new LexemList(Objects.Select(bo => new ConstOperand(bo.PrimaryKey))),
                CriterionOperator.In));

            criterionExists.Condition = chre1;
            crhie.Add(criterionExists);

            // The outer query holds only the exists condition and returns the attributes in pc.
            Query iquery = new Query(itemDataName, crhie);
            iquery.ReturnAttributes = pc;

            QueryResult ir = iquery.Run();

            // An empty result throws, so callers never receive an empty list.
            if (ir.Count == 0)
            {
                throw new RaldaVia.Exceptions.ClientInformationException("Не найдены нарушения на дату по атрибуту (" + Lexem.ToHRString(path, ObjectDescription) + ")");
            }

            return ir.ToList();
        }

        /// <summary>
        /// Any other description name yields an empty sequence. For subitems, each yields its
        /// parent request item, so subitems sharing a parent repeat it.
        /// </summary>
        protected IEnumerable<MEDICAL_REQUEST_ITEM> GetRequestItems(IEnumerable<BaseObject> items)
        {
            IEnumerable<MEDICAL_REQUEST_ITEM> result = new List<MEDICAL_REQUEST_ITEM>();

            if (ObjectDescription.Name == "IES.MEDICAL_REQUEST_ITEM")
            {
                result = items.Cast<MEDICAL_REQUEST_ITEM>();
            }
            else if (ObjectDescription.Name == "IES.MEDICAL_REQUEST_SUBITEM")
            {
                result = items.Cast<MEDICAL_REQUEST_SUBITEM>().Select(mrsi => mrsi.MedicalRequestItem);
            }

            return result;
        }
    }
}
