using RaldaVia.Common;
using RaldaVia.Expressions;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Description;
using GEst.Description.Realization;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common.Holders;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Exceptions;
using GEst.Processes;

namespace IXRARIX.Server
{
    /// <summary>
    /// Caches planning sections active on the current date, keyed by full entity name, and manages
    /// startup of the dependent planning components.
    /// </summary>
    class PlanSectionHolder : BaseObjectHolder<string, IXRARIX.Entities.PLAN_SECTION>, IComponentManager
    {
        public static ComponentKey Key = new ComponentKey("IES", nameof(PlanSectionHolder));
        
        private ConcurrentDictionary<string, LinkAttributeDescription> _settingLinks;
        private string _startError;
        private ComponentInfo _stateHolderState;
        private Starter _starter;
        

        public PlanSectionHolder() : base()
        {
            this.Description = "Холдер классификаторов планирования";
            this.storedEntity = PLAN_SECTION.ObjectName;
            this.refreshMode = RefreshMode.BySchedule;
            this.innerHashtable = new Dictionary<string, PLAN_SECTION>();
        }

        public override IList<ComponentKey> GetReferences()
        {
            var references = base.GetReferences();
            references.Add(Handlers.FactCalculation.UpdatePlanClassificationStructureProcessHandler.Key);
            return references;
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _stateHolderState = info.Provider.GetComponentInfo(StateHolderState.Key);
        }

        protected override Criteria GetCriteria()
        {
            var criteria = base.GetCriteria();
            // A section is loaded when it began on or before the current date and either has no
            // end date or ends on or after it.
            criteria.Add(new Criterion(PLAN_SECTION.siaDateBegin, new ParamHolderParam(ParametersHolder.StepCurrentDate), CriterionOperator.LessEqual));
            var filter = new Criteria(ConditionType.Or);
            filter.Add(new Criterion(PLAN_SECTION.siaDateEnd, new ParamHolderParam(ParametersHolder.StepCurrentDate), CriterionOperator.GreaterEqual));
            filter.Add(new Criterion(PLAN_SECTION.siaDateEnd, new ConstOperand((ConstOperand)null)));
            criteria.Add(filter);
            return criteria;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection rAttributes = new PathsCollection();
            rAttributes.Add(PLAN_SECTION.siaDateBegin);
            rAttributes.Add(PLAN_SECTION.siaDateEnd);
            rAttributes.Add(PLAN_SECTION.siaName);
            rAttributes.Add(PLAN_SECTION.siaSectionLevel);
            rAttributes.Add(PLAN_SECTION.siaSectionAlias);
            rAttributes.Add(PLAN_SECTION.sipEntities);
            rAttributes.Add(PLAN_SECTION.sipClassificationSettingEntity);
            rAttributes.Add(PLAN_SECTION.siaClassificationEntityCondition);
            rAttributes.Add(PLAN_SECTION.sichClassificationType);
            rAttributes.Add(PLAN_SECTION.siaSluchApplicationCondition);
            rAttributes.Add(PLAN_SECTION.siaClassificationAttributes);
            rAttributes.Add(PLAN_SECTION.siaHasValueControlParameters);
            rAttributes.Add(PLAN_SECTION.siaIsRequired);
            rAttributes.Add(PLAN_SECTION.siaPlaceholderValue);
            return rAttributes;
        }

        /// <summary>
        /// Only one section per entity can be held; clashes go through ResolveDuplicateObject.
        /// </summary>
        protected override string GetHashKey(PLAN_SECTION bo)
        {
            return bo.Entities.FullName;
        }

        /// <summary>
        /// Among duplicates for an entity the one with the later begin date is kept.
        /// </summary>
        protected override void ResolveDuplicateObject(BaseObject source, BaseObject duplicate, string tKey)
        {
            var bsource = (PLAN_SECTION)source;
            var bduplicate = (PLAN_SECTION)duplicate;
            if (bsource.DateBegin.Value < bduplicate.DateBegin.Value)
                this.innerHashtable[tKey] = bduplicate;
        }

        /// <summary>
        /// Builds the map from entity name to the link attribute pointing to its settings entity; a
        /// section without such a link unloads the holder and logs the error.
        /// </summary>
        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);
            var innerHashtable = GetInnerHashtable(data, false);
            var settingLinks = new ConcurrentDictionary<string, LinkAttributeDescription>();
            try
            {
                foreach (PLAN_SECTION section in innerHashtable.Values)
                {
                    IObjectDescription od = BaseObject.GetObjectDescription(section.Entities.EntityID.Value);
                    IObjectDescription settingsOd = BaseObject.GetObjectDescription(section.ClassificationSettingEntity.EntityID.Value);
                    LinkAttributeDescription ladesc = od.Attributes
                        .OfType<LinkAttributeDescription>()
                        .FirstOrDefault(la => la.RelatedObjectDescription == settingsOd);
                    if (ladesc != null)
                    {
                        settingLinks.TryAdd(od.Name, ladesc);
                    } else
                    {
                        throw new Exception("Не найден атрибут связки справочника с настройкой планирования");
                    }
                }
            } catch (Exception ex)
            {
                TraceWrapper.WriteLine("Не удалось загрузить холдер настроек планирования: {0}".FormatEx(ex), 
                    this.CI.Key.ComponentName, RaldaVia.Common.Logging.LogLevel.Error);
                this.OnUnload();
            }
            // The map is stored even after a failure, so OnStart always finds the key.
            data["_settingLinks"] = settingLinks;
        }

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);
            // Taken from the data prepared in OnLoad, so the map is swapped in when the holder
            // starts.
            _settingLinks = (ConcurrentDictionary<string, LinkAttributeDescription>)data["_settingLinks"];
            try
            {
                // Brings the database structure in line with the settings; on failure the error is
                // kept for the state check and the holder is unloaded.
                Entities.Processes.UpdatePlanClassificationStructureProcess.Create().Run();
                _startError = null;
            } catch (Exception ex)
            {
                _startError = "Не удалось привести структуру БД в соответствие с настройками планирования: {0}".FormatEx(ex);
                TraceWrapper.WriteLine(_startError, this.CI.Key.ComponentName, RaldaVia.Common.Logging.LogLevel.Fatal);
                this.OnUnload();
            }

            //привязываем компоненты к разной стартовости в зависимости от типа холдера
            if (_starter != null) {
                ComponentInfo compInfo;
                _starter.TryGetComponentInfo(PlanSectionHolder.Key, out compInfo);
                // This assumes the starter always knows this holder's own key.
                var targetStartup = compInfo.ActualStartup;

                if (_starter.TryGetComponentInfo(PlanCutHandler.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;

                if (_starter.TryGetComponentInfo(ExcludeFromCutHandler.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;

                if (_starter.TryGetComponentInfo(Handlers.PlanCut.PlanCutPreviewHandler.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;

                if (_starter.TryGetComponentInfo(Holders.PlanFactCalculation.PlanFactCalculationHolder.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;

                if (_starter.TryGetComponentInfo(FactCalcSettingHolder.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;

                if (_starter.TryGetComponentInfo(Handlers.FactCalculation.RecalculateFactPeriodsProcessHandler.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;

                // для планово-фактовой модели RecalculateFactValuesProcessHandler запускается только по настройке
                if (_starter.TryGetComponentInfo(Handlers.FactCalculation.RecalculateFactValuesProcessHandler.Key, out compInfo) && TrackFactValueChanges)
                    compInfo.ActualStartup = targetStartup;

                if (_starter.TryGetComponentInfo(Handlers.FactCalculation.UpdatePlanClassificationStructureProcessHandler.Key, out compInfo))
                    compInfo.ActualStartup = targetStartup;
            }
        }
        
        protected override void OnUnload()
        {
            base.OnUnload();
            // The cache is replaced with a fresh empty dictionary rather than cleared in place.
            this.innerHashtable = new Dictionary<string, PLAN_SECTION>();
            _settingLinks?.Clear();
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();
            processKeys.Add(new ProcessKey("ResolveClassificationSettingLink", null));
            processKeys.Add(new ProcessKey("ResolvePlanSectionProcess", null));
            processKeys.Add(new ProcessKey("RefreshPlanClassificationSettings", null));
            processKeys.Add(new ProcessKey("CheckPlanClassificationHoldersState", null));
            return processKeys;
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "CheckPlanClassificationHoldersState":
                    // An Executed holder reports "Refresh"; otherwise any stopped state, start
                    // error or empty cache is reported, and no output means it is ready.
                    if (this.CI.State == GEst.ExecutionState.Executed)
                    {
                        processOutput[process] = "Refresh";
                        return;
                    }
                    if (this.CI.State != GEst.ExecutionState.Started)
                    {
                        processOutput[process] = "Холдер разделов планирования не запущен";
                    }
                    else if (!string.IsNullOrEmpty(_startError))
                    {
                        processOutput[process] = _startError;
                    }
                    else if (this.Count == 0)
                    {
                        processOutput[process] = "Отсутствуют записи в холдере разделов планирования";
                    }
                    return;
                case "ResolveClassificationSettingLink":
                    if (process.Object is string entityName && _settingLinks.TryGetValue(entityName, out var linkAttrDesc))
                    {
                        processOutput[process] = new LinkAttributeKey(linkAttrDesc.Owner.Index, linkAttrDesc.Name);
                    }
                    return;
                case "ResolvePlanSectionProcess":
                    base.AcquireReaderLock();
                    try
                    {
                        if (process.Object is string key && this.innerHashtable.TryGetValue(key, out var planSection))
                        {
                            // A copy is returned so callers never hold the cached instance.
                            processOutput[process] = planSection.GetTheSame(GetRequiredAttributes(), null);
                        }
                    }
                    finally
                    {
                        base.ReleaseReaderLock();
                    }
                    return;
                case "RefreshPlanClassificationSettings":
                    // The refresh is queued five seconds ahead rather than run inline.
                    _stateHolderState.Get<StateHolderState>().AddHolderRefreshTask(this, TimeSpan.FromSeconds(5));
                    return;
            }
            base.Prepare(process, processOutput);
        }

        public override void Notify(NotifyStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.CommitPhase:
                    switch (process.Name)
                    {
                        case Entities.Processes.KernelProcessHandler.DeleteProcessName:
                            if (process.Object is PLAN_SECTION)
                            {
                                // Deleting a section reruns the classification preparation
                                // procedure in the same commit.
                                GEst.Processes.ExecStoredProcedureProcess.Run("sp_PlanClassificationPrepare");
                            }
                            break;
                    }
                    break;
            }
            base.Notify(stage, process, processOutput);
        }

        /// <summary>
        /// Throws a user-facing warning when no sections are loaded, which also covers a stopped
        /// holder.
        /// </summary>
        public PLAN_SECTION[] GetPlanSections()
        {
            var sections = GetValues().ToArray();
            if (sections.Length == 0)
                throw new ClientInformationException("Отсутствуют настройки разделов планирования или холдер настроек остановлен", "Ошибка выполнения операции", GEst.Common.UI.MessageBoxIcon.Warning);
            return sections;
        }

        public bool IsMonthPeriodType => this.GetParameterValueBool("IsMonthPeriodType", false);

        public int CalculatingFlowCount => this.GetParameterValueInt("CalculatingFlowCount", 0);

        /// <summary>
        /// Defaults to 10000 when the parameter is not set.
        /// </summary>
        public int FactCalculationPageCount => this.GetParameterValueInt("FactCalculationPageCount", 10000);

        public bool TrackFactValueChanges => this.GetParameterValueBool("TrackFactValueChanges", true);


        void IComponentManager.Initialize(Starter starter)
        {
            _starter = starter;
        }
    }

}
