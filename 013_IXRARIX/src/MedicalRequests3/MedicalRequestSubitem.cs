/*
 * Wraps one record of the "IES.MEDICAL_REQUEST_SUBITEM" definition as a typed entity whose values
 * live in the base class's field collection and are read and written by field name. Static
 * factories create or load an instance either through a given Session or without one. Validate
 * extends the column list built by QueryBuilder with paths through the linked MedicalRequestItem,
 * chosen by the context's type. GetRowColor derives the two color fields from record flags and
 * link counts, and InitializeFields marks the change context editable and insertable after the
 * shared initializer runs.
 */
using System;
using System.Reflection;
using App.MedicalExpertise;
using Archiving;
using CaseSums;
using ChangeTracking;
using Changes;
using Coloring;
using Columns;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Flags;
using Insurance.Claims;
using Medical;
using Medical.Billing;
using MedicalActs;
using MedicalExpertiseFolderModel;
using MedicalRequests;
using MedicalRequests2;
using Money;
using Parameters;
using Runtime2;
using Types;
using Validation;
using ValidationResults;

namespace MedicalRequests3
{
    [Serializable]
    public class MedicalRequestSubitem : PersistentObjectBase
    {
        /// <summary>
        /// The parameterless constructor fixes the data name, so every instance made this way is
        /// bound to the same definition.
        /// </summary>
        public MedicalRequestSubitem()
            : base("IES.MEDICAL_REQUEST_SUBITEM")
        {
        }

        protected MedicalRequestSubitem(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by CreateFromData when the framework materializes a stored row for the given key in
        /// a session.
        /// </summary>
        protected MedicalRequestSubitem(ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Needed for deserialization of a [Serializable] type that builds itself from
        /// SerializationInfo; the base class restores the state.
        /// </summary>
        protected MedicalRequestSubitem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityInstance CreateFromData(ObjectDefinition definition, Session session, object key)
        {
            return new MedicalRequestSubitem(definition, session, key);
        }

        /// <summary>
        /// The copy is built with this instance's data name rather than the fixed one, and no field
        /// values are copied in this method.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new MedicalRequestSubitem(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Each getter looks the field up by its string name on every call and casts the result; a
        /// field holding another type throws InvalidCastException, while a null passes through as
        /// null.
        /// </summary>
        public IdValue MedicalRequestSubitemId()
        {
            return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalReqestSubitemID");
        }

        public MoneyValue MeeCost()
        {
            return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MEEcost");
        }

        public MoneyValue EkmpCost()
        {
            return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EKMPcost");
        }

        public FlagValue MainSubItem()
        {
            return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MainSubItem");
        }

        /// <summary>
        /// Reference getters convert the stored field value into the linked entity through
        /// ValueConverter; the matching setter writes back through ValueWriter on the same field
        /// object.
        /// </summary>
        public MedicalRequestItem GetMedicalRequestItem()
        {
            return (MedicalRequestItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"));
        }

        public void SetMedicalRequestItem(MedicalRequestItem value)
        {
            ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"), value);
        }

        public CaseSum GetSchetSluchSum()
        {
            return (CaseSum)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSum"));
        }

        public void SetSchetSluchSum(CaseSum value)
        {
            ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSum"), value);
        }

        public AccountCase GetSchetSluch()
        {
            return (AccountCase)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
        }

        public void SetSchetSluch(AccountCase value)
        {
            ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
        }

        public MedicalRequest GetMedicalRequest()
        {
            return (MedicalRequest)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"));
        }

        public void SetMedicalRequest(MedicalRequest value)
        {
            ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value);
        }

        /// <summary>
        /// These keys repeat the exact strings used by the accessors above, so renaming a field
        /// means changing both places.
        /// </summary>
        private static FieldName medicalRequestSubitemIdKey;
        private static FieldName meeCostKey;
        private static FieldName ekmpCostKey;
        private static FieldName mainSubItemKey;
        private static FieldName medicalRequestItemKey;
        private static FieldName schetSluchSumKey;
        private static FieldName schetSluchKey;
        private static FieldName medicalRequestKey;

        /// <summary>
        /// With no session the instance comes from EntityFactory; with one it is created inside
        /// that session by EntityLoader; initialize is passed through unchanged in both cases.
        /// </summary>
        public static MedicalRequestSubitem Create(bool initialize = true, Session session = null)
        {
            if (session == null)
            {
                return (MedicalRequestSubitem)EntityFactory.Create("IES.MEDICAL_REQUEST_SUBITEM", initialize);
            }

            return (MedicalRequestSubitem)EntityLoader.Create(session, "IES.MEDICAL_REQUEST_SUBITEM", initialize);
        }

        /// <summary>
        /// Loading by key follows the same split: EntityCreator.Load without a session,
        /// EntityFinder.Find within one.
        /// </summary>
        public static MedicalRequestSubitem CreateFromKey(object key, Session session = null)
        {
            if (session == null)
            {
                return (MedicalRequestSubitem)EntityCreator.Load("IES.MEDICAL_REQUEST_SUBITEM", key);
            }

            return (MedicalRequestSubitem)EntityFinder.Find(session, "IES.MEDICAL_REQUEST_SUBITEM", key);
        }

        public override ValidationResult Validate(ValidationContext context)
        {
            // Other context types get only what QueryBuilder returns; the branches below append to
            // that result.
            ValidationResult result = QueryBuilder.Build(this, context);
            // The type checks run in order, so a context that is both ArchiveRule and
            // ColoredRecord takes only this branch.
            if (context is ArchiveRule)
            {
                // Each ColumnSet is a path starting at this subitem's MedicalRequestItem and
                // stepping through linked entities, here item, request, expertise, folder and
                // finally the reexpertise flag; medicalRequestItemKey is already set because the
                // static constructor runs before any instance exists.
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalRequestColumn, MedicalRequest.medicalExpertiseColumn, MedicalExpertise2.medicalExpertiseFolderProperty, MedicalExpertiseFolder.isReexpertiseName }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalRequestColumn, MedicalRequest.requestStateColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalRequestColumn, MedicalRequest.requestNumberColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalRequestColumn, MedicalRequest.requestDateColumn }));
                // These paths reach invoice data through the item's accomplished-case link rather
                // than through the request.
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.schetSluchAccomplishedColumn, AccomplishedCaseInvoice.periodColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.schetSluchAccomplishedColumn, AccomplishedCaseInvoice.numberColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.schetSluchAccomplishedColumn, AccomplishedCaseInvoice.dateColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.schetSluchAccomplishedColumn, AccomplishedCaseInvoice.accountCaseColumn, AccountCase.medicalErrorColumn, MedicalError.errorCodeColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalActEkmpColumn, MedicalAct.isConfirmKey }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalActMeeColumn, MedicalAct.isConfirmKey }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalActMekColumn, MedicalAct.isConfirmKey }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalErrorsColumn, MedicalError.errorCodeColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalErrorsColumn, MedicalError.errorNameColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.isMekColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.isMeeColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.isEkmpColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.workerColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.smoStrafOsnColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.reExpCompareResultColumn }));
            }
            else if (context is ColoredRecord)
            {
                // The coloring context adds only the item's three kind flags, its errors and the
                // facts column.
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.isMekColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.isMeeColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.isEkmpColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.medicalErrorsColumn }));
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { medicalRequestItemKey, MedicalRequestItem.mdEkmpFactsColumn }));
            }

            return result;
        }

        public override string GetRowColor(string fieldName, string value)
        {
            // Both color fields share one rule; any other field name goes to the default color
            // helper at the end.
            if (TextHelper.AreEqual(fieldName, "COLOR_TYPE") || TextHelper.AreEqual(fieldName, "COLOR_TYPE2"))
            {
                // A flag counts only when non-null and true, so a null flag behaves like false;
                // the first-links count is an alternative to any of the three flags.
                if ((!NullHelper.IsNull(RecordFlags.GetFirstFlag(RecordAccess.GetRecord(this))) && BoolHelper.IsTrue(RecordFlags.GetFirstFlag(RecordAccess.GetRecord(this)))) || (!NullHelper.IsNull(RecordFlags.GetSecondFlag(RecordAccess.GetRecord(this))) && BoolHelper.IsTrue(RecordFlags.GetSecondFlag(RecordAccess.GetRecord(this)))) || (!NullHelper.IsNull(RecordFlags.GetThirdFlag(RecordAccess.GetRecord(this))) && BoolHelper.IsTrue(RecordFlags.GetThirdFlag(RecordAccess.GetRecord(this)))) || CountHelper.Count(RecordLinks.GetFirstLinks(RecordAccess.GetRecord(this))) > 0)
                {
                    // Green needs the condition above and no second links, for example first flag
                    // true with zero second links gives GREEN.
                    if (CountHelper.Count(RecordLinks.GetSecondLinks(RecordAccess.GetRecord(this))) == 0)
                    {
                        return "GREEN";
                    }
                }

                // Any second link gives PURPLE whatever the flags are, so first flag true with two
                // second links gives PURPLE; with no flags set and no links of either kind the
                // result is null.
                if (CountHelper.Count(RecordLinks.GetSecondLinks(RecordAccess.GetRecord(this))) > 0)
                {
                    return "PURPLE";
                }

                return null;
            }

            return ColorHelper.GetDefaultColor(this, fieldName, value);
        }

        public override void InitializeFields(ChangeContext changeContext, EntityInstance instance, string fieldName, ChangeInfo changeInfo)
        {
            // The shared initializer runs first, and the two flags are added to the change context
            // afterwards.
            EntityInitializer.Initialize(this, changeContext, instance, fieldName, changeInfo);
            FieldRegistry.AddFlag(changeContext, EntityInstance.Editable);
            FieldRegistry.AddFlag(changeContext, EntityInstance.Insertable);
        }

        /// <summary>
        /// Runs once before any static member or instance is used, so Validate can rely on
        /// medicalRequestItemKey.
        /// </summary>
        static MedicalRequestSubitem()
        {
            medicalRequestSubitemIdKey = new FieldName("MedicalReqestSubitemID");
            meeCostKey = new FieldName("MEEcost");
            ekmpCostKey = new FieldName("EKMPcost");
            mainSubItemKey = new FieldName("MainSubItem");
            medicalRequestItemKey = new FieldName("MedicalRequestItem");
            schetSluchSumKey = new FieldName("SchetSluchSum");
            schetSluchKey = new FieldName("SchetSluch");
            medicalRequestKey = new FieldName("MedicalRequest");
        }
    }
}
