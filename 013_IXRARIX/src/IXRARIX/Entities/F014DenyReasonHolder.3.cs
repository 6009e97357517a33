/*
 * Keeps an in-memory map of F014_DENY_REASON entities keyed by integer ID. Each entry is loaded
 * with its deny types and each type's DenyLexem and CalcSumLexem. LoadSpecificData fills the map
 * with one query. AfterProcessExecuted turns a saved or deleted reason, type or lexem into the
 * reason IDs it touches, then calls ReloadItems to re-query them or RemoveItems to drop them, both
 * under the write lock. GetDenyLexemAttributes walks cached or supplied deny types and gathers the
 * attributes read by their lexem conditions, reporting per-lexem failures as one error text
 * instead of throwing. Full loads and reloads share the projection built in the constructor, so
 * entries have the same depth either way.
 */
namespace IXRARIX.Entities
{
    using IXRARIX.Entities.Holders;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using RaldaVia.Common;
    using RaldaVia.Contracts;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.Expressions.Expressions;
    using GEst.Expression;

    /// <summary>
    /// Предоставляет данные о  <see cref="F014_DENY_REASON"/> из кэша.
    /// </summary>
    public class F014DenyReasonHolder : QueriedCachedDataHolder<int, F014_DENY_REASON>
    {
        #region Конструктор

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="F014DenyReasonHolder"/>.
        /// </summary>
        public F014DenyReasonHolder()
        {
            Name = "Холдер причин отказа F014";
            CurrentHolder = this;
            // The projection takes every attribute of the reason, its DenyTypes collection, and
            // both lexem references of each type. GetDenyLexemAttributes reads those lexems from
            // cached entries, so these paths decide what it can see.
            this._pc = new ProjectionClauses(AttributeDescriptor.All);
            this._pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes, AttributeDescriptor.All));
            this._pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, AttributeDescriptor.All));
            this._pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, AttributeDescriptor.All));
        }

        #endregion

        #region Методы

        /// <summary>
        /// Wraps the single ID in a list so one-item and batch removal share the same locking code.
        /// </summary>
        private void RemoveItem(int f014DenyReasonId)
        {
            this.RemoveItems(new List<int>() { f014DenyReasonId });
        }

        private void RemoveItems(List<int> f014DenyReasonIdList)
        {
            // A null list does nothing. An empty list takes and releases the write lock without
            // changing the map.
            if (f014DenyReasonIdList == null)
            { return; }

            this.EnterWriteLock();
            try
            {
                foreach (int f014DenyReasonId in f014DenyReasonIdList)
                {
                    // An ID that is not in the map is skipped without error, so callers may pass
                    // IDs that were never cached.
                    innerHashtable.Remove(f014DenyReasonId);
                }
            }
            finally
            {
                this.ExitWriteLock();
            }
        }

        private void ReloadItem(int f014DenyReasonId)
        {
            this.ReloadItems(new List<int>() { f014DenyReasonId });
        }

        /// <summary>
        /// Only adds or replaces entries. An ID with no matching row in the database leaves any
        /// existing entry as it was, which is why deletions go through RemoveItems instead.
        /// </summary>
        private void ReloadItems(List<int> f014DenyReasonIdList)
        {
            if (f014DenyReasonIdList == null)
            { return; }

            SelectQueryStatement sqs = new SelectQueryStatement(F014_DENY_REASON.EntityName);
            // All IDs go into one IN list, so IDs 5 and 9 give a single query filtering the reason
            // ID in (5, 9) rather than two round trips.
            InClause inClause = new InClause();
            foreach (int f014BaseTarifId in f014DenyReasonIdList)
            {
                inClause.Add(new Constant(f014BaseTarifId));
            }
            ConditionGroup whereClause = new ConditionGroup();
            whereClause.Add(new BinaryPredicate(new Path(F014_DENY_REASON.siaF014DenyReasonID), inClause, BinaryPredicate.Operations.In));
            sqs.WhereClause = whereClause;
            sqs.ProjectionClauses = this._pc;
            sqs.DistinctResults = true;
            // The query runs before the write lock is taken, so readers are blocked only while the
            // results are copied into the map.
            IEnumerable<F014_DENY_REASON> f014DenyReasons = sqs.Execute().Cast<F014_DENY_REASON>();

            this.EnterWriteLock();
            try
            {
                foreach (F014_DENY_REASON f014DenyReason in f014DenyReasons)
                {
                    int f014DenyReasonId = f014DenyReason.F014DenyReasonID.Value;
                    // Indexer assignment overwrites an existing key, so a reloaded reason replaces
                    // the old object instead of failing on a duplicate.
                    innerHashtable[f014DenyReasonId] = f014DenyReason;
                }
            }
            finally
            {
                this.ExitWriteLock();
            }
        }

        protected override void LoadSpecificData(Dictionary<string, object> data)
        {
            base.LoadSpecificData(data);

            // Entries are written into the dictionary returned by LoadDictionary(data, true) after
            // the base load has run. A reason returned more than once is stored once, under its
            // ID.
            IDictionary<int, F014_DENY_REASON> f014DenyReasons = LoadDictionary(data, true);

            SelectQueryStatement sqs = new SelectQueryStatement(F014_DENY_REASON.EntityName);
            sqs.ProjectionClauses = this._pc;
            sqs.DistinctResults = true;
            IEnumerable<F014_DENY_REASON> f014DenyReasonList1 = sqs.Execute().Cast<F014_DENY_REASON>();
            foreach (F014_DENY_REASON f014DenyReason in f014DenyReasonList1)
            {
                f014DenyReasons[f014DenyReason.F014DenyReasonID.Value] = f014DenyReason;
            }
        }

        /// <summary>
        /// The static overload enumerates the SelectMany completely inside this try, so the whole
        /// walk over cached reasons and their types runs under the read lock. A null map gives an
        /// empty projection with null errors.
        /// </summary>
        public ProjectionClauses GetDenyLexemAttributes(out string errors)
        {
            this.EnterReadLock();
            try
            {
                if (this.innerHashtable != null)
                {
                    return GetDenyLexemAttributes(innerHashtable.Values.SelectMany(r => r.DenyTypes.Cast<F014_DENY_TYPE>()), out errors);
                }

                errors = null;

                return new ProjectionClauses();
            }
            finally
            {
                this.ExitReadLock();
            }
        }

        /// <summary>
        /// Handles each type's DenyLexem and CalcSumLexem independently. A null lexem is skipped,
        /// and a lexem that fails adds a line to the error text while the rest continue. Attributes
        /// from every successful lexem are merged into one projection.
        /// </summary>
        public static ProjectionClauses GetDenyLexemAttributes(IEnumerable<F014_DENY_TYPE> denyTypes, out string errors)
        {
            ProjectionClauses outerAttributes = new ProjectionClauses();
            StringBuilder errorSb = new StringBuilder();
            foreach (F014_DENY_TYPE f014DenyType in denyTypes)
            {
                ProjectionClauses attributes;
                if (f014DenyType.DenyLexem != null && tryCollectAttributes(f014DenyType.DenyLexem, errorSb, out attributes))
                {
                    outerAttributes.Add(attributes);
                }
                if (f014DenyType.CalcSumLexem != null && tryCollectAttributes(f014DenyType.CalcSumLexem, errorSb, out attributes))
                {
                    outerAttributes.Add(attributes);
                }
            }

            errors = null;
            // errors stays null when nothing failed. Otherwise it is a header followed by one "id
            // : message" line per failure, because each failure starts with a newline.
            if (errorSb.Length > 0)
            {
                errors = string.Format("Ошибка при сборке атрибутов (<идентификатор> : <ошибка>){0}", errorSb);
            }

            return outerAttributes;
        }

        /// <summary>
        /// Collects the attributes referenced by the lexem's compiled condition into a new
        /// projection, then sorts them against the IES.SCHET_SLUCH_ACCOMPLISHED entity. An
        /// exception from either step is caught here. The out value is still assigned then, but
        /// callers only use it when true is returned.
        /// </summary>
        private static bool tryCollectAttributes(F014_DENY_LEXEM dl, StringBuilder errors, out ProjectionClauses attributes)
        {
            attributes = new ProjectionClauses();
            try
            {
                AttributesCollector.Collect(dl.CompiledCondition, attributes);
                ProjectionClauses.SortBy(Entity.GetEntity("IES.SCHET_SLUCH_ACCOMPLISHED"), attributes);
            }
            catch (Exception e)
            {
                errors.AppendLine();
                // For example, lexem ID 12 failing with message "X" appends a newline and then "12
                // : X".
                errors.Append(string.Format("{0} : {1}", dl.DenyLexemID.AValue(), e.Message));
                return false;
            }
            return true;
        }

        #endregion

        #region ICachedDataHolder Members

        /// <summary>
        /// Adds Save and Delete descriptors for reasons, types and lexems, matching the three
        /// entity branches handled in AfterProcessExecuted.
        /// </summary>
        public override List<HolderMethodDescriptor> GetHolderMethods()
        {
            List<HolderMethodDescriptor> holderMethods = base.GetHolderMethods();

            holderMethods.Add(new HolderMethodDescriptor("Delete", F014_DENY_REASON.EntityName));
            holderMethods.Add(new HolderMethodDescriptor("Save", F014_DENY_REASON.EntityName));
            holderMethods.Add(new HolderMethodDescriptor("Delete", F014_DENY_TYPE.EntityName));
            holderMethods.Add(new HolderMethodDescriptor("Save", F014_DENY_TYPE.EntityName));
            holderMethods.Add(new HolderMethodDescriptor("Delete", F014_DENY_LEXEM.EntityName));
            holderMethods.Add(new HolderMethodDescriptor("Save", F014_DENY_LEXEM.EntityName));

            return holderMethods;
        }

        public override void AfterProcessExecuted(ProcessStage stage, Process process, ProcessOutput processOutput)
        {
            base.AfterProcessExecuted(stage, process, processOutput);

            // Only the AfterExecuted stage is handled. At that point the change is already stored,
            // so the follow-up queries below see the new state.
            if (stage != ProcessStage.AfterExecuted)
            { 
                return; 
            }

            Entity cngEntity = process.Object as Entity;
            if (cngEntity == null)
            { 
                return; 
            }
            
            // SendOnServer is cleared for every Entity process reaching this line, whether or not
            // a branch below matches its type.
            process.SendOnServer = false;

            F014_DENY_REASON f014DenyReason = cngEntity as F014_DENY_REASON;
            F014_DENY_TYPE f014DenyType = cngEntity as F014_DENY_TYPE;
            F014_DENY_LEXEM f014DenyLexem = cngEntity as F014_DENY_LEXEM;
            // Reasons are checked first, then types, then lexems, and each branch returns. Process
            // names other than Save and Delete leave the cache unchanged.
            if (f014DenyReason != null)
            {
                switch (process.Name)
                {
                    case "Save":
                        // On Save, a reason marked for deletion is removed; otherwise it is reloaded.
                        if (f014DenyReason.IsMarkDeleting())
                        {
                            RemoveItem(f014DenyReason.F014DenyReasonID.Value);
                        }
                        else
                        { 
                            ReloadItem(f014DenyReason.F014DenyReasonID.Value); 
                        }
                        break;
                    case "Delete": RemoveItem(f014DenyReason.F014DenyReasonID.Value); break;
                }

                return;
            }

            if (f014DenyType != null)
            {
                // After execution a deleted type row is gone, so its owners are found in the cache.
                if (process.Name == "Delete")
                {
                    List<int> ownerIdList;
                    this.EnterReadLock();
                    try
                    {
                        // Owner reasons are those whose cached types include one with the same
                        // DenyTypeID. The read lock is released before RemoveItems takes the write
                        // lock.
                        ownerIdList = innerHashtable.Values.Where(r => r.DenyTypes.Cast<F014_DENY_TYPE>().Any(t => t.DenyTypeID.AValue().Equals(f014DenyType.DenyTypeID.AValue()))).Select(r => r.F014DenyReasonID.Value).ToList();
                    }
                    finally
                    {
                        this.ExitReadLock();
                    }
                    RemoveItems(ownerIdList);
                    return;
                }

                // For a saved type, the database is asked for the IDs of reasons whose DenyTypes
                // collection holds a type with this ID. The query runs before any lock is taken.
                ScalarQueryStatement sqs = new ScalarQueryStatement();
                sqs.SetEntityName(F014_DENY_REASON.EntityName);
                sqs.SelectPath = new Path(F014_DENY_REASON.siaF014DenyReasonID);
                SubQuery denyTypeQuery = new SubQuery();
                denyTypeQuery.SetCollectionPath(new Path(F014_DENY_REASON.sicDenyTypes));
                denyTypeQuery.SetEntityName(F014_DENY_TYPE.EntityName);
                denyTypeQuery.WhereClause = new BinaryPredicate(new Path(F014_DENY_TYPE.siaDenyTypeID), new Constant(f014DenyType.DenyTypeID.AValue()));
                sqs.WhereClause = denyTypeQuery;
                var ids = sqs.Execute();

                // A type with no owning reason needs no cache change.
                if (ids.Count == 0)
                {
                    return;
                }

                List<int> f014DenyReasonIdList = new List<int>();
                foreach (object[] objects in ids)
                {
                    // Each result row is an object array whose first element is the selected
                    // reason ID.
                    f014DenyReasonIdList.Add((int)objects[0]);
                }

                switch (process.Name)
                {
                    case "Save": ReloadItems(f014DenyReasonIdList); break;
                    case "Delete": RemoveItems(f014DenyReasonIdList); break;
                }

                return;
            }

            if (f014DenyLexem != null)
            {
                //Обработка типов
                {
                    // Finds reasons using this lexem in any of their types, either as CalcSumLexem
                    // or as DenyLexem: two subqueries over DenyTypes joined by OR. For example,
                    // lexem 7 used as DenyLexem by a type of reason 3 and as CalcSumLexem by a
                    // type of reason 8 yields IDs 3 and 8. Both are then reloaded on Save or
                    // removed on Delete.
                    ScalarQueryStatement sqs = new ScalarQueryStatement();
                    sqs.SetEntityName(F014_DENY_REASON.EntityName);
                    sqs.SelectPath = new Path(F014_DENY_REASON.siaF014DenyReasonID);
                    ConditionGroup whereClause = new ConditionGroup();
                    ConditionGroup lexemConditions = new ConditionGroup(ConditionType.Or);
                    SubQuery calcSumLexemQuery = new SubQuery();
                    calcSumLexemQuery.SetCollectionPath(new Path(F014_DENY_REASON.sicDenyTypes));
                    calcSumLexemQuery.SetEntityName(F014_DENY_TYPE.EntityName);
                    calcSumLexemQuery.WhereClause = new BinaryPredicate(new Path(F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaDenyLexemID), new Constant(f014DenyLexem.DenyLexemID.AValue()));
                    lexemConditions.Add(calcSumLexemQuery);
                    SubQuery denyLexemQuery = new SubQuery();
                    denyLexemQuery.SetCollectionPath(new Path(F014_DENY_REASON.sicDenyTypes));
                    denyLexemQuery.SetEntityName(F014_DENY_TYPE.EntityName);
                    denyLexemQuery.WhereClause = new BinaryPredicate(new Path(F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaDenyLexemID), new Constant(f014DenyLexem.DenyLexemID.AValue()));
                    lexemConditions.Add(denyLexemQuery);
                    whereClause.Add(lexemConditions);
                    sqs.WhereClause = whereClause;
                    var ids = sqs.Execute();

                    if (ids.Count == 0)
                    {
                        return;
                    }

                    List<int> f014DenyReasonIdList = new List<int>();
                    foreach (object[] objects in ids)
                    {
                        f014DenyReasonIdList.Add((int)objects[0]);
                    }

                    switch (process.Name)
                    {
                        case "Save": ReloadItems(f014DenyReasonIdList); break;
                        case "Delete": RemoveItems(f014DenyReasonIdList); break;
                    }
                }
            }
        }

        #endregion
    }
}
