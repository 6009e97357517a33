/*
 * Caches F014_DENY_REASON records keyed by their integer ID and keeps that cache in step with save
 * and delete triggers on reasons, deny types and deny lexems. DoInitialize loads every reason
 * once, and the reload helpers later refresh single reasons; both attach the same related-data
 * paths held in _pc, so refreshed entries look like initially loaded ones. A trigger on a deny
 * type or lexem is first turned into the IDs of the reasons containing it by a query, and those
 * reasons are then reloaded or dropped. Cache writes run under Lock/Unlock, while attribute reads
 * run under ReadLock/ReadUnlock.
 */
using GEst.Expression;
using IXRARIX.Entities.Holders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;

namespace IXRARIX.Entities
{
    public class F014DenyReasonHolder : QueriedCachedDataHolder<int, F014_DENY_REASON>
    {
        public F014DenyReasonHolder()
            : base("Холдер причин отказа F014")
        {
            CurrentHolder = this;
            // Or-combined paths that start at the deny types collection and reach the reason lexem
            // attribute directly, through the calc-sum lexem, and through the deny lexem. Every
            // reason select adds them, and GetDenyLexemAttributes later reads DenyLexem and
            // CalcSumLexem from each loaded deny type.
            _pc = new PathCondition(ConditionType.Or);
            _pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_REASON.siaDenyReasonLexem));
            _pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_REASON.siaDenyReasonLexem));
            _pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, F014_DENY_REASON.siaDenyReasonLexem));

        }

        #region Additional funcs

        private void RemoveItem(int f014DenyReasonId)
        {
            RemoveItems(new List<int> { f014DenyReasonId });
        }

        /// <summary>
        /// Only drops cache entries and queries nothing, so a reason deleted in the database
        /// disappears from lookups without a round trip.
        /// </summary>
        private void RemoveItems(List<int> f014DenyReasonIdList)
        {
           // A null list does nothing.
           if (f014DenyReasonIdList == null) return;

            Lock();
            try
            {
                foreach (var currItemId in f014DenyReasonIdList)
                {
                    innerHashtable.Remove(currItemId);
                }
            }
            finally
            {
                Unlock();
            }
        }

        private void ReloadItem(int f014DenyReasonId)
        {
            ReloadItems(new List<int> { f014DenyReasonId });
        }

        /// <summary>
        /// Re-reads the given reasons and overwrites their cache entries. The query runs before the
        /// lock is taken, so the database call doesn't hold up other cache users; only the
        /// assignment loop is locked.
        /// </summary>
        private void ReloadItems(List<int> f014DenyReasonIdList)
        {
            if (f014DenyReasonIdList == null) return;

            var script = new SelectSD("IES.F014_DENY_REASON");
            var pk = new ValuesBlock();
            foreach (var f014DenyReason in f014DenyReasonIdList)
            {
                pk.Add(new Const(f014DenyReason));
            }
            IEnumerable<F014_DENY_REASON> f014DenyReasonList = null;
            var condition = new PathCondition(ConditionType.And);
            // Restricts the select to the listed IDs; for example, the list [5, 7] yields reasons
            // 5 and 7 with their related paths.
            condition.AddPath(new InCondition(new Path(F014_DENY_REASON.siaF014DenyReasonID), pk, InExpressionOption.Dictinct));
            script.Condition = condition;
            script.AddPath(_pc);
            script.IsMultiple = true;
            // An ID with no matching row is simply not returned, so its old cache entry, if any,
            // stays as it was.
            f014DenyReasonList = script.Execute<F014_DENY_REASON>();

            Lock();
            try
            {
                foreach (var t in f014DenyReasonList)
                {
                    // A record with a null ID is stored under key 0.
                    var key = t.F014DenyReasonID.GetValueOrDefault();
                    innerHashtable[key] = t;
                }
            }
            finally
            {
                Unlock();
            }
        } 
        #endregion

        /// <summary>
        /// Fills the hashtable taken from the initialization data rather than innerHashtable,
        /// loading every reason with the _pc paths. A repeated ID overwrites the earlier row.
        /// </summary>
        protected override void DoInitialize(Dictionary<string, object> data)
        {
            base.DoInitialize(data);
            var hashtable = GetHashtable(data, true);

            var script = new SelectSD("IES.F014_DENY_REASON");
            script.AddPath(_pc);
            script.IsMultiple = true;
            foreach (var r in script.Execute<F014_DENY_REASON>())
            {
                hashtable[r.F014DenyReasonID.GetValueOrDefault()] = r;
            }
        }

        /// <summary>
        /// Получает аттрибуты лексем в составе причин отказа
        /// </summary>
        /// <param name="errors">Текст ошибки (если произошла)</param>
        /// <returns></returns>
        public LexemAttributesTable GetDenyLexemAttributes(out string errors)
        {
            // A read lock lets lookups run side by side while writers wait. If innerHashtable is
            // null, an empty table comes back with errors set to null.
            ReadLock();
            try
            {
                if (innerHashtable != null)
                    return GetDenyLexemAttributes(innerHashtable.Values.SelectMany(r => r.DenyTypes.Cast<F014_DENY_TYPE>()), out errors);

                errors = null;
                return new LexemAttributesTable();
            }
            finally
            {
                ReadUnlock();
            }
        }

        /// <summary>
        /// Получает аттрибуты лексем в составе типов отказа
        /// </summary>
        /// <param name="denyTypes">Типы отказа</param>
        /// <param name="errors">Текст ошибки (если произошла)</param>
        /// <returns></returns>
        public static LexemAttributesTable GetDenyLexemAttributes(IEnumerable<F014_DENY_TYPE> denyTypes, out string errors)
        {
            // Merges the attributes from the deny lexem and the calc-sum lexem of every deny type
            // into one table. A lexem that throws is left out and logged, and the loop goes on
            // with the rest. Example: if lexem 12 fails with message "x", errors becomes the
            // header followed by a new line and "12 : x".
            var la = new LexemAttributesTable();
            StringBuilder sbErrors = new StringBuilder();
            foreach (var r in denyTypes)
            {
                LexemAttributesTable atrs;
                if (r.DenyLexem != null && tryCollectAttributes(r.DenyLexem, sbErrors, out atrs))
                    la.AddAttributes(atrs);
                if (r.CalcSumLexem != null && tryCollectAttributes(r.CalcSumLexem, sbErrors, out atrs))
                    la.AddAttributes(atrs);
            }
            // errors stays null unless at least one lexem failed.
            errors = null;
            if (sbErrors.Length > 0) 
                errors = string.Format("Ошибка при сборке атрибутов (<идентификатор> : <ошибка>){0}", sbErrors);

            return la;
        }

        private static bool tryCollectAttributes(F014_DENY_LEXEM dl, StringBuilder errors, out LexemAttributesTable attributes)
        {
            // A fresh table is made for each lexem, so a failed lexem can't leave partial
            // attributes in the merged result; callers merge it only when true is returned.
            attributes = new LexemAttributesTable();
            try
            {
                // Collects the attributes used by the lexem's compiled condition, then adds a
                // reference to the IES.SCHET_SLUCH_ACCOMPLISHED entity to the same table.
                dl.CompiledCondition.CollectConditionAttributes(attributes);
                LexemAttributesTable.AddEntityRef(SD.GetEntity("IES.SCHET_SLUCH_ACCOMPLISHED"), attributes);
            }
            catch (Exception ex)
            {
                errors.AppendLine();
                errors.Append(string.Format("{0} : {1}", dl.DenyLexemID.GetValueOrDefault(), ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds save and delete subscriptions for the three entities whose changes can alter a
        /// cached reason; TriggerFired handles exactly these.
        /// </summary>
        public override List<TriggerInfo> GetOwnTriggers()
        {
            var l = base.GetOwnTriggers();
            l.Add(new TriggerInfo(TrackingOptions.Delete.ToString(), "IES.F014_DENY_REASON"));
            l.Add(new TriggerInfo(TrackingOptions.Save.ToString(), "IES.F014_DENY_REASON"));
            l.Add(new TriggerInfo(TrackingOptions.Delete.ToString(), "IES.F014_DENY_TYPE"));
            l.Add(new TriggerInfo(TrackingOptions.Save.ToString(), "IES.F014_DENY_TYPE"));
            l.Add(new TriggerInfo(TrackingOptions.Delete.ToString(), "IES.F014_DENY_LEXEM"));
            l.Add(new TriggerInfo(TrackingOptions.Save.ToString(), "IES.F014_DENY_LEXEM"));
            return l;
        }
        public override void TriggerFired(Stages stage, Process process, ProcessOutput processOutput)
        {
            base.TriggerFired(stage, process, processOutput);
            // Only the OnExecute stage updates the cache; other stages stop after the base
            // handling.
            if (stage != Stages.OnExecute)
                return;

            SD reason = process.Object as SD;
            if (reason != null)
            {
                // Set for every SD object that reaches this point, including types not matched
                // below.
                process.SendOnServer = false;
                if (reason is F014_DENY_REASON)
                {
                    switch (process.Name)
                    {
                        case "Save":
                            // An invalid saved reason is not reloaded, so the cache keeps its
                            // previous version.
                            if (reason.IsValid())
                                ReloadItem(((F014_DENY_REASON)reason).F014DenyReasonID.GetValueOrDefault());
                            break;
                        case "Delete":
                            RemoveItem(((F014_DENY_REASON)reason).F014DenyReasonID.GetValueOrDefault());
                            break;
                    }
                }
                else
                { // ищем причину отказа по внутреннему типу отказа
                    if ((reason is F014_DENY_TYPE))
                    {
                        // BasePath makes the select return only reason IDs, one per row, at index
                        // 0 of each object[] row.
                        SelectSD script = new SelectSD("IES.F014_DENY_REASON");
                        script.BasePath = new Path(F014_DENY_REASON.siaF014DenyReasonID);
                        // Matches reasons whose deny types collection holds a deny type with the
                        // changed DenyTypeID.
                        var pc = new ExistsCondition("IES.F014_DENY_TYPE");
                        pc.AddPath(new Path(F014_DENY_REASON.sicDenyTypes));
                        pc.Condition = new InCondition(new Path(F014_DENY_TYPE.siaDenyTypeID), new Const(((F014_DENY_TYPE)reason).DenyTypeID.GetValueOrDefault()));
                        script.Condition = pc;
                        DBData resultTable = (DBData)script.Execute();
                        // With no matching reason there is nothing to refresh or remove.
                        if (resultTable.Count != 0)
                        {
                            List<int> list = new List<int>();
                            foreach (object[] row in resultTable)
                                list.Add((int)row[0]);
                            switch (process.Name)
                            {
                                case "Save":
                                    // On Save the affected reasons are re-read; on Delete they are
                                    // removed from the cache as a whole rather than reloaded.
                                    ReloadItems(list);
                                    break;
                                case "Delete":
                                    RemoveItems(list);
                                    break;
                            }
                        }
                    }
                    else
                    { // ищем причину отказа по вхоядщей в нее лексеме
                        if ((reason is F014_DENY_LEXEM))
                        {
                            F014_DENY_LEXEM tempDenyReasonLexem = (F014_DENY_LEXEM)reason;
                            SelectSD script = new SelectSD("IES.F014_DENY_REASON");
                            script.BasePath = new Path(F014_DENY_REASON.siaF014DenyReasonID);
                            // A reason matches when any of its deny types uses the changed lexem,
                            // either as calc-sum lexem (dlCond1) or as deny lexem (dlCond2); the
                            // two exists conditions are Or-combined.
                            PathCondition pc = new PathCondition();
                            var dlCond1 = new ExistsCondition("IES.F014_DENY_TYPE");
                            dlCond1.AddPath(new Path(F014_DENY_REASON.sicDenyTypes));
                            dlCond1.Condition = new InCondition(new Path(F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaDenyLexemID), new Const(tempDenyReasonLexem.DenyLexemID.GetValueOrDefault()));
                            var dlCond2 = new ExistsCondition("IES.F014_DENY_TYPE");
                            dlCond2.AddPath(new Path(F014_DENY_REASON.sicDenyTypes));
                            dlCond2.Condition = new InCondition(new Path(F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaDenyLexemID), new Const(tempDenyReasonLexem.DenyLexemID.GetValueOrDefault()));
                            var dlCond = new PathCondition(ConditionType.Or);
                            dlCond.AddPath(dlCond1);
                            dlCond.AddPath(dlCond2);
                            pc.AddPath(dlCond);
                            script.Condition = pc;
                            DBData resultTable = (DBData)script.Execute();
                            if (resultTable.Count != 0)
                            {
                                List<int> list = new List<int>();
                                foreach (object[] row in resultTable)
                                    list.Add((int)row[0]);
                                // As with deny types, Save reloads the matched reasons and Delete
                                // drops them from the cache.
                                switch (process.Name)
                                {
                                    case "Save":
                                        ReloadItems(list);
                                        break;
                                    case "Delete":
                                        RemoveItems(list);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
