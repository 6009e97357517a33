/*
 * View model for medical request items or subitems that lists SMO_ERRORS sanction kinds and builds
 * a SetSmoErrorProcess to attach or remove the selected one. Each constructor first queries one
 * accomplished-case DATE_Z_2 for the given objects. It then loads tariff, financing and
 * minimum-rate rows dated before that day into strafeInfosByType. Items are fetched within the
 * DateBegin/DateEnd range, given a Group from their code prefix and sorted by SmoErrorsComparer.
 * LoadItemsState checks the item whose code matches the sanction basis already stored on the
 * request items.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using System.Linq;
using RaldaVia.Common;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.ViewModels.Comparators;

namespace IXRARIX.Entities.ViewModels
{
    public class SmoErrorsViewModel : RequestItemSanctionsViewModel<SmoErrorsViewModelItem, Guid>
    {
        protected ILexem DateBegin { get; } = new Path(SMO_ERRORS.siaDateBegin) { OwnerQueryLevel = 1 };
        protected ILexem DateEnd { get; } = new Path(SMO_ERRORS.siaDateEnd) { OwnerQueryLevel = 1 };
        protected string ItemEntName { get; } = "IES.SMO_ERRORS";

        /// <summary>
        /// Keys are strafe types 1 (tariff), 2 (financing) and 3 (minimum rate), and each list runs
        /// from newest DateBegin to oldest. GetActualStrafeInfo replaces the whole dictionary.
        /// </summary>
        protected Dictionary<int, List<StrafeInfo>> strafeInfosByType =
            new Dictionary<int, List<StrafeInfo>>();

		/// <summary>
		/// GetActualStrafeInfo runs after the base constructor and throws NotSupportedException for
		/// any entity other than request items or subitems.
		/// </summary>
		public SmoErrorsViewModel(IObjectDescription objectDescription, IEnumerable<BaseObject> objects)
			: base(objectDescription, objects)
		{
            GetActualStrafeInfo();
		}

        public SmoErrorsViewModel(IObjectDescription objectDescription, IEnumerable<BaseObject> objects, IEnumerable<SMO_ERRORS> items, Guid? mainItemId)
            : base(objectDescription, objects, items.Select(item => new SmoErrorsViewModelItem(item)), mainItemId)
        {
            GetActualStrafeInfo();
        }

        protected override List<SmoErrorsViewModelItem> GetItems(PathsCollection pc = null)
        {
            var attributes = GetItemRequiredAttributes();
            // Caller-supplied paths are added to the default item attributes, not used in their
            // place.
            if (pc != null)
                attributes.Add(pc);
            var items = GetItems(DateBegin, DateEnd, ItemEntName, attributes).Cast<SMO_ERRORS>().Select(item => new SmoErrorsViewModelItem(item));
            var toReturn = items.ForEach(x =>
                {
                    if (!string.IsNullOrEmpty(x.Code))
                    {
                        // Group is the text before the first dot, so "3.2.1" gives "3" and "7"
                        // gives "7". An empty or null code leaves Group unset.
                        var parts = x.Code.Split('.');
                        x.Group = parts[0];
                    }
                }).ToList();
            // Sorts the materialized list in place before returning it.
            toReturn.Sort(new SmoErrorsComparer());
            return toReturn;
        }

        /// <summary>
        /// StrafeType is needed here because CreateProcess reads it to decide whether to pass
        /// strafe history.
        /// </summary>
        protected PathsCollection GetItemRequiredAttributes()
        {
            var attributes = new PathsCollection();
            attributes.Add(SMO_ERRORS.sichStrafeType);
            attributes.Add(SMO_ERRORS.siaStrafeValue);
            attributes.Add(SMO_ERRORS.sichPercentType);
            attributes.Add(SMO_ERRORS.siaSumLexem);
            attributes.Add(SMO_ERRORS.siaName);
            attributes.Add(SMO_ERRORS.siaCode);
            return attributes;
        }

        /// <summary>
        /// Создать процесс для прикрепления/удаления выбранного вида взыскания.
        /// </summary>
        public virtual Process CreateProcess()
        {
            // Only the first selected item is used, even if several are selected.
            var item = Items.FirstOrDefault(x => x.IsSelected)?.Owner; // вид взыскания для прикрепления
            if (item == null)
                return IsDeleteItems ? SetSmoErrorProcess.Create(Objects, null, IsDeleteItems) : null;
            // Types 1–3 carry their dated value history. If such a type has no history rows, the
            // call falls through to the plain overload.
            if (IsStrafeInfoType(item.StrafeType.Value) && strafeInfosByType.TryGetValue(item.StrafeType.Value, out var typeStrafeInfos))
                return SetSmoErrorProcess.Create(Objects, item, IsDeleteItems, new StrafeInfoList(typeStrafeInfos));
            return SetSmoErrorProcess.Create(Objects, item, IsDeleteItems);
        }

        /// <summary>
        /// The codes match the StrafeInfo types built in GetActualStrafeInfo: 1 tariff, 2
        /// financing, 3 minimum rate.
        /// </summary>
        protected static bool IsStrafeInfoType(int type)
        {
            switch (type)
            {
                case 1: //Тариф
                case 2: //Финансирование
                case 3: //Мин. Ставка
                    return true;
            }
            return false;
        }

        protected void GetActualStrafeInfo()
        {
            if (ObjectDescription.Name != "IES.MEDICAL_REQUEST_ITEM" && ObjectDescription.Name != "IES.MEDICAL_REQUEST_SUBITEM")
                throw new NotSupportedException();
            var qv = new QueryValue { EntityName = ObjectDescription.Name };
            // Restricts the query to the primary keys of Objects; OfType<Guid> drops any key that
            // is not a Guid.
            qv.Condition = new Criterion(new StepString(ObjectDescription.PrimaryKey.Name), new ConstOperand(Objects.Select(bo => bo.PrimaryKey).OfType<Guid>().ToArray()), CriterionOperator.Include);
            // For a subitem the date is reached through its parent request item; for an item, from
            // the object itself.
            ILexem dt = ObjectDescription.Name == "IES.MEDICAL_REQUEST_SUBITEM"
                ? MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem
                : Step.CurrentObject;
            qv.Value = new Path(dt, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2);
            qv.AddLexemToOrderBy(qv.Value);
            qv.Top = 1;
            // The ordering and Top 1 pick a single date. The query must return a row with a
            // non-null date, because the index and the cast fail otherwise.
            var dtValue = (DateTime)((List<object[]>)qv.Run())[0][0];
            //Тариф
            var strafesInfos = new List<StrafeInfo>();
            var tf = new QueryValue { EntityName = "IES.SOUL_TARIFF" };
            tf.Value = new LexemList(SOUL_TARIFF.siaDateBegin, SOUL_TARIFF.siaTariff);
            // The comparison is strict, so a tariff starting exactly on the case date is left out.
            // The same rule applies to financing and minimum-rate rows below.
            tf.Condition = new Criterion(SOUL_TARIFF.siaDateBegin, new ConstOperand(dtValue), CriterionOperator.Less);
            tf.AddLexemToOrderBy(SOUL_TARIFF.siaDateBegin, true);
            foreach (var tariff in (List<object[]>)tf.Run())
                strafesInfos.Add(new StrafeInfo((DateTime)tariff[0], (decimal)tariff[1], 1));
            //Финансы
            var fn = new QueryValue { EntityName = "IES.SMO_FINANCE" };
            fn.Value = new LexemList(SMO_FINANCE.siaDateBegin, SMO_FINANCE.siaPrice);
            fn.Condition = new Criterion(SMO_FINANCE.siaDateBegin, new ConstOperand(dtValue), CriterionOperator.Less);
            fn.AddLexemToOrderBy(SMO_FINANCE.siaDateBegin, true);
            foreach (var finance in (List<object[]>)fn.Run())
                strafesInfos.Add(new StrafeInfo((DateTime)finance[0], (decimal)finance[1], 2));
            //Мин. ставка
            var msc = new Criteria();
            msc.Add(new Criterion(MIN_CBRF.siaDateBegin, new ConstOperand(dtValue), CriterionOperator.Less));
            // Only minimum-rate rows whose CBRF type has code 3 are taken.
            msc.Add(new Criterion(new Path(MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode), new ConstOperand(3)));
            var msbs = new QueryValue { EntityName = "IES.MIN_CBRF" };
            msbs.Value = new LexemList(MIN_CBRF.siaDateBegin, MIN_CBRF.siaPrice);
            msbs.Condition = msc;
            msbs.AddLexemToOrderBy(MIN_CBRF.siaDateBegin, true);
            foreach (var finance in (List<object[]>)msbs.Run())
                strafesInfos.Add(new StrafeInfo((DateTime)finance[0], (decimal)finance[1], 3));
            //Группирую
            strafeInfosByType = strafesInfos.GroupBy(info => info.StrafeType).ToDictionary(group => group.Key, group => group.OrderByDescending(info => info.DateBegin).ToList());
        }

        protected override PathsCollection GetObjectRequiredAttributes(IObjectDescription od)
        {
            // Matches GetActualStrafeInfo: for subitems, the paths go through the parent request
            // item.
            var target = od.Name == "IES.MEDICAL_REQUEST_SUBITEM"
                ? MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem
                : Step.CurrentObject;
            var toReturn = new PathsCollection();
            toReturn.Add(new Path(target, MEDICAL_REQUEST_ITEM.siaSMOFineSum));
            toReturn.Add(new Path(target, MEDICAL_REQUEST_ITEM.siaSmoStrafOsn));
            toReturn.Add(new Path(target, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
            return toReturn;
        }

        public override void LoadItemsState(IEnumerable<BaseObject> objects)
        {
            base.LoadItemsState(objects);
            // Takes the first request item with a non-empty strafe basis code.
            var imposedStrafeCode = GetRequestItems(objects)
                .Where(requestItem => !string.IsNullOrEmpty(requestItem.SmoStrafOsn.Value))
                .Select(requestItem => requestItem.SmoStrafOsn.Value)
                .FirstOrDefault();
            var imposedStrafe = Items.FirstOrDefault(item => item.Code == imposedStrafeCode);
            // With no imposed code, the code is null, so only items with a null Code are checked
            // and the key id is null.
            InitializeChecked(Items.Where(item => item.Code == imposedStrafeCode), imposedStrafe?.Id);
        }
    }
}
