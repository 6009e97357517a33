/*
 * Caches F014_DENY_REASON records by integer ID, each with its deny types, their MEE and EKMP
 * costs, and their deny and calc-sum lexems. OnLoad fills the cache, reads the "UniqueKeys"
 * parameter and adds those key paths to the loaded attributes. After a Save or Delete of a reason,
 * type or lexem, Notify reloads or removes the affected reasons under the writer lock. A modified
 * reason is checked for a unique-key clash first. A second holder caches FACT_CALC_SETTING rows by
 * Guid and picks the earliest open or the latest closed setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using GEst.Common;
using GEst.Common.UI;
using GEst.Common.Holders;
using GEst.Expression;
using IXRARIX.Entities.Holders;

namespace IXRARIX.Entities
{
    /// <summary>Холдер причин отказа F014</summary>
    public class F014DenyReasonHolder : QueriedCachedDataHolder<int, F014_DENY_REASON>
    {
        #region Constructors

        /// <summary>Конструктор</summary>
        public F014DenyReasonHolder()
            : base()
        {
            Description = "Холдер причин отказа F014";
            // CurrentHolder is static, so it points to the most recently constructed instance.
            CurrentHolder = this;

            // _pc names what is loaded for each reason: all of its own attributes, all attributes
            // of every deny type, the MEE and EKMP cost attributes, and all attributes of both
            // lexems. OnLoad, ReloadItems and ThrowIfExistSameF014 all share it, so cached and
            // fetched records carry the same data.
            _pc = new PathsCollection(Step.All);
            _pc.Add(new Path(F014_DENY_REASON.sicDenyTypes, Step.All));
            _pc.Add(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaMEECost));
            _pc.Add(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaEKMPCost));
            _pc.Add(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, Step.All));
            _pc.Add(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, Step.All));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the id in a one-element list so that single and bulk removal share the same
        /// locking path.
        /// </summary>
        void RemoveItem(int f014DenyReasonId)
        {
            RemoveItems(new List<int>() { f014DenyReasonId });
        }

        void RemoveItems(List<int> f014DenyReasonIdList)
        {
            // A null list is a no-op, so callers can pass a lookup result without checking it.
            if (f014DenyReasonIdList==null)
            {
                return;
            }

            // The writer lock keeps readers such as GetCachedOwnersOfType and
            // GetDenyLexemAttributes from seeing the cache while entries are being dropped.
            AcquireWriterLock();
            try
            {
                foreach (int id in f014DenyReasonIdList)
                {
                    innerHashtable.Remove(id);
                }

            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Searches the cache, not the store, for reasons that hold a deny type with the given ID.
        /// It therefore finds links as they were at the last load or reload. It returns an empty
        /// list before the first load. Notify uses it when a deny type is deleted.
        /// </summary>
        List<int> GetCachedOwnersOfType(Guid denyTypeId)
        {
            AcquireReaderLock();
            try
            {
                if (innerHashtable == null)
                {
                    return new List<int>();
                }
                // ToList forces the LINQ query to run before the finally block releases the reader
                // lock. A lazy sequence would be enumerated after the lock is gone.
                return innerHashtable.Values
                    .Where(r => r.DenyTypes.Cast<F014_DENY_TYPE>().Any(t => t.DenyTypeID.Value == denyTypeId))
                    .Select(r => r.F014DenyReasonID.Value)
                    .ToList();
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        void ReloadItem(int f014DenyReasonId)
        {
            ReloadItems(new List<int>() { f014DenyReasonId });
        }

        /// <summary>
        /// Re-reads the listed reasons from the store with the full _pc attribute set and
        /// overwrites their cache entries. IDs the query does not return are left as they are, not
        /// removed. For example, with ids [5, 7], if only 5 still exists, entry 5 is replaced and
        /// entry 7 keeps its old data.
        /// </summary>
        void ReloadItems(List<int> f014DenyReasonIdList)
        {
            if (f014DenyReasonIdList == null)
            {
                return;
            }
            var q = new Query(F014_DENY_REASON.EntityName);
            var lst = new LexemList();
            foreach (var id in f014DenyReasonIdList)
            {
                lst.Add(new ConstOperand(id));
            }
            var c = new Criteria();
            // Builds one IN criterion over all requested IDs, so the whole batch costs a single
            // round trip.
            c.Add(new Criterion(new Path(F014_DENY_REASON.siaF014DenyReasonID), lst, CriterionOperator.In));
            q.Condition = c;
            q.ReturnAttributes = _pc;
            q.TempTableMode = true;
            // The query runs before the writer lock is taken, so readers are not blocked while the
            // store is queried.
            var result = q.Run();
            AcquireWriterLock();
            try
            {
                foreach (F014_DENY_REASON f014dr in result)
                {
                    var id = f014dr.F014DenyReasonID.Value;
                    innerHashtable[id] = f014dr;
                }
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Throws a ClientInformationException if another reason already has the same values on
        /// every UniqueKeys path. It first fetches the object with _pc so that every key attribute
        /// is present. UniqueKeys is assigned only in OnLoad, so this check depends on a prior
        /// load.
        /// </summary>
        void ThrowIfExistSameF014(F014_DENY_REASON f014dr)
        {
            f014dr.FetchAttributes = _pc;
            f014dr.Fetch();
            var c = new Criteria();
            foreach (Path step in UniqueKeys)
            {
                c.Add(new Criterion(step, new ConstOperand(f014dr.GetAttribute(step))));
            }
            // The extra criterion on the record's own ID, built with the flag set, is what keeps
            // the just-saved record from matching itself.
            c.Add(new Criterion(F014_DENY_REASON.siaF014DenyReasonID, new ConstOperand(f014dr.F014DenyReasonID.Value), true));
            var q = new QueryValue();
            q.EntityName = F014_DENY_REASON.EntityName;
            q.Value = new Path(F014_DENY_REASON.siaF014DenyReasonID);
            q.Condition = c;
            // One matching ID is enough to prove a clash, so only the top row is requested.
            q.Top = 1;
            var result = q.Run();
            if (result.Count <= 0)
            {
                return;
            }

            // The message lists each key as its display name and the value from the saved object,
            // one per line, followed by the record's primary key.
            var sb = new StringBuilder();
            foreach (Path step in UniqueKeys)
            {
                var d = BaseObject.GetObjectDescription(F014_DENY_REASON.EntityName);
                sb.Append($"{d.GetAttributeDescription(step).Name} = {f014dr.GetAttributeAsString(step)}\n");
            }
            // This runs from Notify after the save has executed, so the throw leaves ReloadItem
            // uncalled and the cache keeps the previous version of the record.
            throw new ClientInformationException($"Существует запись нарушения с совпадающей комбинацией уникальных ключей.\n{sb.ToString()}\nF014DenyReasonID записи = {f014dr.PrimaryKey}", "Ошибка выполнения операции", MessageBoxIcon.Error, null, null);
        }
        #endregion

        #region Data

        PathsCollection _pc;

        /// <summary>Экземпляр холдера на клиенте</summary>
        public static F014DenyReasonHolder CurrentHolder;

        /// <summary>
        /// UniqueKeys holds the paths that together must be unique among reasons; OnLoad sets it
        /// and ThrowIfExistSameF014 reads it.
        /// </summary>
        PathsList UniqueKeys;
        #endregion

        #region Overrides

        /// <summary>
        /// Метод вызывается после того, как холдер загрузит порцию данных со склада
        /// и прежде чем холдер поменяет данные во внутреннем хэше
        /// </summary>
        /// <param name="data"></param>
        protected override void OnLoad(Dictionary<string, object> data)
        {
            // The base load runs first, and then UniqueKeys is resolved before the query, because
            // the key paths are added to _pc and must be part of the returned attributes.
            base.OnLoad(data);
            var str = GetParameterValue("UniqueKeys");
            // With no parameter value, uniqueness falls back to the Osn, DATEBEG and DATEEND
            // triple. Otherwise the parameter text is parsed into a path list.
            if (string.IsNullOrEmpty(str))
            {
                UniqueKeys = new PathsList(F014_DENY_REASON.siaOsn, F014_DENY_REASON.siaDATEBEG, F014_DENY_REASON.siaDATEEND);
            }
            else
            {
                UniqueKeys = LexemProcessor.ParseToPathsList(str);
            }
            _pc.Add(UniqueKeys);
            // Fills the hashtable passed in by the load, not the live cache; per the base
            // contract, the holder swaps the data in afterwards.
            var ht = GetInnerHashtable(data);
            var q = new Query(F014_DENY_REASON.EntityName);
            q.ReturnAttributes = _pc;
            q.TempTableMode = true;
            var result = q.Run();
            foreach (F014_DENY_REASON f014 in result)
            {
                ht[f014.F014DenyReasonID.Value] = f014;
            }
        }

        /// <summary>
        /// Возвращает коллекцию полных имен атрибутов, требующихся
        /// для правильного исполнения выражений с нарушениями
        /// </summary>
        /// <param name="errors">Список ошибок</param>
        /// <returns>коллекция полных имен атрибутов</returns>
        public PathsCollection GetDenyLexemAttributes(out string errors)
        {
            // The instance overload takes the deny types of all cached reasons. The lazy
            // SelectMany is consumed inside the static overload, and so it runs while the reader
            // lock is still held.
            AcquireReaderLock();
            try
            {
                // Before the first load there is nothing to scan. The result is an empty
                // collection and errors is null.
                if (innerHashtable == null)
                {
                    errors = null;
                    return new PathsCollection();
                }
                return GetDenyLexemAttributes(innerHashtable.Values.SelectMany(r => r.DenyTypes.Cast<F014_DENY_TYPE>()), out errors);
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Joins the attribute paths needed by each type's DenyLexem and CalcSumLexem, skipping
        /// null lexems. A lexem that fails adds nothing but does not stop the others. errors stays
        /// null when every lexem succeeds. Otherwise it is a header followed by one "id : message"
        /// line per failed lexem.
        /// </summary>
        public static PathsCollection GetDenyLexemAttributes(IEnumerable<F014_DENY_TYPE> denyTypes, out string errors)
        {
            var r = new PathsCollection();
            var sb = new StringBuilder();
            foreach (var dt in denyTypes)
            {
                PathsCollection pc;
                if (dt.DenyLexem != null && tryCollectAttributes(dt.DenyLexem, sb, out pc))
                {
                    r.Add(pc);
                }
                if (dt.CalcSumLexem != null && tryCollectAttributes(dt.CalcSumLexem, sb, out pc))
                {
                    r.Add(pc);
                }
            }

            errors = null;
            if (sb.Length > 0)
            {
                errors = $"Ошибка при сборке атрибутов (<идентификатор> : <ошибка>){sb}";
            }
            return r;
        }

        /// <summary>
        /// Collects the attributes required by the lexem's compiled condition into a fresh
        /// collection, then expands them against the SCHET_SLUCH_ACCOMPLISHED description. Any
        /// exception in either step is written to errors and returns false; the caller then ignores
        /// the partial collection. For example, failures in lexems 12 and 15 leave errors as a
        /// newline, "12 : msg", another newline and "15 : msg".
        /// </summary>
        static bool tryCollectAttributes(F014_DENY_LEXEM dl, StringBuilder errors, out PathsCollection attributes)
        {
            attributes = new PathsCollection();
            try
            {
                Utilities.CollectRequiredAttributes(dl.CompiledCondition, attributes);
                PathsCollection.Expand(BaseObject.GetObjectDescription(SCHET_SLUCH_ACCOMPLISHED.EntityName), attributes);
            }
            catch (Exception ex)
            {
                errors.AppendLine();
                errors.Append($"{dl.DenyLexemID.Value} : {ex.Message}");
                return false;
            }
            return true;
        }

        /// <summary>Метод с помощью которого холдер может сообщить на клиенте о том,
        /// какие процессы и объекты на сервере ему интересны.
        /// За выполнение метода отвечает серверный холдер
        /// </summary>
        /// <returns>Ключи событий</returns>
        public override List<ProcessKey> GetNotifyKeys()
        {
            // Subscribes to Save and Delete for reasons, deny types and lexems, because any of
            // them changes what a cached reason holds.
            var r = base.GetNotifyKeys();
            r.Add(new ProcessKey("Delete", F014_DENY_REASON.EntityName));
            r.Add(new ProcessKey("Save", F014_DENY_REASON.EntityName));
            r.Add(new ProcessKey("Delete", F014_DENY_TYPE.EntityName));
            r.Add(new ProcessKey("Save", F014_DENY_TYPE.EntityName));
            r.Add(new ProcessKey("Delete", F014_DENY_LEXEM.EntityName));
            r.Add(new ProcessKey("Save", F014_DENY_LEXEM.EntityName));
            return r;
        }

        /// <summary>
        /// Обрабатывает уведомление о том, что был запущен процесс/изменен объект, ссылка на который передается
        /// в качестве объекта события
        /// </summary>
        /// <param name="stage">Стадия</param>
        /// <param name="process">Процесс</param>
        /// <param name="processOutput">Исходящие данные процесса</param>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            base.Notify(stage, process, processOutput);
            // Only the after-execute stage is handled: by then the change is stored, so a reload
            // reads the new state.
            if (stage != NotifyStage.AfterExecute)
            {
                return;
            }
            var bo = process.Object as BaseObject;
            if (bo == null)
            {
                return;
            }
            process.SendOnServer = false;
            switch (bo)
            {
                case F014_DENY_REASON f014dr:
                    switch (process.Name)
                    {
                        case "Save":
                            // An unmodified save skips both the uniqueness check and the reload.
                            // The check comes first, so a clash stops the reload.
                            if (f014dr.IsModified())
                            {
                                ThrowIfExistSameF014(f014dr);
                                ReloadItem(f014dr.F014DenyReasonID.Value);
                            }
                            break;
                        case "Delete":
                            RemoveItem(f014dr.F014DenyReasonID.Value);
                            break;
                    }
                    break;
                case F014_DENY_TYPE f014dt:
                    // A deleted type is resolved through the cache, and the method breaks right
                    // after removing its owners.
                    if (process.Name == "Delete")
                    {
                        RemoveItems(GetCachedOwnersOfType(f014dt.DenyTypeID.Value));
                        break;
                    }
                    // For a saved type, the store is asked for every reason that has a DenyTypes
                    // child with this type's ID. Each returned row is an object array whose first
                    // element is the reason ID.
                    var q1 = new QueryValue();
                    q1.EntityName = F014_DENY_REASON.EntityName;
                    q1.Value = new Path(F014_DENY_REASON.siaF014DenyReasonID);
                    var ce1 = new CriterionChildExists();
                    ce1.Path = new Path(F014_DENY_REASON.sicDenyTypes);
                    ce1.EntityName = F014_DENY_TYPE.EntityName;
                    ce1.Condition = new Criterion(new Path(F014_DENY_TYPE.siaDenyTypeID),
                        new ConstOperand(f014dt.DenyTypeID.Value));
                    q1.Condition = ce1;
                    var result1 = q1.Run();
                    // No owning reason means nothing in the cache depends on this type.
                    if (result1.Count == 0)
                    {
                        return;
                    }
                    var r1 = new List<int>();
                    foreach (object[] values in result1)
                    {
                        r1.Add((int)values[0]);
                    }
                    switch (process.Name)
                    {
                        case "Save":
                            ReloadItems(r1);
                            break;
                        case "Delete":
                            RemoveItems(r1);
                            break;
                    }
                    break;
                // A lexem can be linked from a deny type as either its calc-sum lexem or its deny
                // lexem. The two child-exists checks are combined with Or, so a reason matches
                // through either link.
                case F014_DENY_LEXEM f014dl:
                    var q2 = new QueryValue();
                    q2.EntityName = F014_DENY_REASON.EntityName;
                    q2.Value = new Path(F014_DENY_REASON.siaF014DenyReasonID);
                    var c2 = new Criteria();
                    var subC = new Criteria(ConditionType.Or);
                    var ce = new CriterionChildExists();
                    ce.Path = new Path(F014_DENY_REASON.sicDenyTypes);
                    ce.EntityName = F014_DENY_TYPE.EntityName;
                    ce.Condition = new Criterion(new Path(F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaDenyLexemID),
                        new ConstOperand(f014dl.DenyLexemID.Value));
                    subC.Add(ce);
                    ce = new CriterionChildExists();
                    ce.Path = new Path(F014_DENY_REASON.sicDenyTypes);
                    ce.EntityName = F014_DENY_TYPE.EntityName;
                    ce.Condition = new Criterion(new Path(F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaDenyLexemID),
                        new ConstOperand(f014dl.DenyLexemID.Value));
                    subC.Add(ce);
                    c2.Add(subC);
                    q2.Condition = c2;
                    var result2 = q2.Run();
                    // If no reason refers to the lexem, nothing needs to be refreshed.
                    if (result2.Count == 0)
                    {
                        return;
                    }
                    var r2 = new List<int>();
                    foreach (object[] values in result2)
                    {
                        r2.Add((int)values[0]);
                    }
                    switch (process.Name)
                    {
                        case "Save":
                            ReloadItems(r2);
                            break;
                        case "Delete":
                            RemoveItems(r2);
                            break;
                    }
                    break;
            }
        }

        #endregion
    }
    /// <summary>
    /// Caches FACT_CALC_SETTING rows keyed by FactCalcSettingID. Each row is loaded with all its
    /// attributes plus the status of its linked plan-cut dictionary.
    /// </summary>
    public class FactCalcSettingHolder : BaseObjectHolder<Guid, FACT_CALC_SETTING>
    {
        public static FactCalcSettingHolder CurrentHolder;
        public FactCalcSettingHolder()
        {
            Description = "Холдер настроек расчёта факта";
            storedEntity = FACT_CALC_SETTING.EntityName;
            refreshMode = BaseObjectHolderRefreshMode.TheSameState;
            CurrentHolder = this;
        }
        protected override PathsCollection GetRequiredAttributes()
        {
            var requiredAttributes = base.GetRequiredAttributes();
            requiredAttributes.Add(Step.All);
            requiredAttributes.Add(new Path(FACT_CALC_SETTING.silPlanCutDictionary, PLAN_CUT_DICTIONARY.sichStatus));
            return requiredAttributes;
        }

        protected override Guid GetHashKey(FACT_CALC_SETTING fcs)
        {
            return fcs.FactCalcSettingID.Value;
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            var pk = base.GetProcessKeys();
            pk.Add(new ProcessKey(RefreshFactCalcSettingHolder));
            return pk;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case RefreshFactCalcSettingHolder:
                    // This handles the holder's own refresh process, which GetProcessKeys
                    // registers under the RefreshFactCalcSettingHolder name.
                    process.SendOnServer = CI.Provider.IsServerSide;
                    CI.Refresh();
                    break;
                default:
                    base.Prepare(process, processOutput);
                    break;
            }
        }


        /// <summary>
        /// Chooses the open setting with the earliest period: lowest PeriodYear, then lowest
        /// PeriodValue, and on a tie the latest EditDate. For example, open settings for 2023/12
        /// and 2024/1 yield 2023/12. The method returns false when no setting is open.
        /// </summary>
        public bool TryGetOpenSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            AcquireReaderLock();
            try
            {
                factCalcSetting = innerHashtable.Values
                    .Where(fs => !fs.IsClosed.Value)
                    .OrderBy(fs => fs.PeriodYear.Value)
                    .ThenBy(fs => fs.PeriodValue.Value)
                    .ThenByDescending(fs => fs.EditDate.Value)
                    .FirstOrDefault()
                    ?.GetTheSame(GetRequiredAttributes());
            }
            finally
            {
                ReleaseReaderLock();
            }
            return factCalcSetting != null;
        }

        /// <summary>Возвращает настройку считанную из базы. Хуже чем TryGetOpenSetting</summary>
        /// <param name="factCalcSetting"></param>
        /// <returns></returns>
        public bool TryGetClosedSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            AcquireReaderLock();
            try
            {
                factCalcSetting = innerHashtable.Values
                    .Where(fs => fs.IsClosed.Value)
                    .OrderByDescending(fs => fs.PeriodYear.Value)
                    .ThenByDescending(fs => fs.PeriodValue.Value)
                    .ThenByDescending(fs => fs.EditDate.Value)
                    .FirstOrDefault()
                    ?.GetTheSame(GetRequiredAttributes());
            }
            finally
            {
                ReleaseReaderLock();
            }
            return factCalcSetting != null;
        }

        /// <summary>
        /// Looks the ID up through the holder's indexer and returns the result of GetTheSame with
        /// the required attributes, as the two Try methods do.
        /// </summary>
        public FACT_CALC_SETTING GetSetting(Guid id) => this[id].GetTheSame(GetRequiredAttributes());

        /// <summary>
        /// The process name string is the constant's own name; GetProcessKeys and Prepare both
        /// match on it.
        /// </summary>
        public const string RefreshFactCalcSettingHolder = nameof(RefreshFactCalcSettingHolder);
        public static ComponentKey Key = new ComponentKey("IXRARIX", nameof(FactCalcSettingHolder));
    }
}
