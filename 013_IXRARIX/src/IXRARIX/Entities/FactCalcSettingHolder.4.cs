/*
 * Caches fact-calculation settings keyed by FactCalcSettingID and ties them into the process
 * pipeline. The process lists register save and delete processes for settings and plan-cut
 * dictionaries. HandleProcess stamps EditDate on an interactive save of a setting. On central
 * apply of a qualifying process it runs the base handler, then the refresh process, which
 * GetDataFromServer turns into Refresh(), and then, outside demo mode and for a setting, a
 * KERNEL_UPDATE process. TryGetOpenSetting, TryGetClosedSetting and GetSetting return results
 * passed through CloneByContext with the default data schema, and the two TryGet readers hold the
 * read lock while they pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Holders;
using RaldaVia.Expressions;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Описывает холдер для настроек расчета факта.
    /// </summary>
    public class FactCalcSettingHolder : EntityHolder<Guid, FACT_CALC_SETTING>
    {
        /// <summary>
        /// Инициализирует экземпляр класса FactCalcSettingHolder.
        /// </summary>
        public FactCalcSettingHolder()
        {
            this.base_name = "Холдер настроек расчёта факта";
            cad94c8875b34bdabbc852b68162cbdb = "IES.FACT_CALC_SETTING";
            __neba4eb19a35bdf1f8e6ed852 = 0;

            CurrentHolder = this;
        }

        /// <summary>
        /// Описывает схему данных с настройкой расчёта факта по умолчанию.
        /// </summary>
        /// <returns>Схема данных.</returns>
        protected override DataSchema GetDefaultDataSchema()
        {
            DataSchema dataSchema = base.GetDefaultDataSchema();
            // The readers below clone through this schema, so the links and the plan-cut
            // dictionary relation included here come with every setting they return.
            dataSchema.IncludeEntity(LinkDescriptor.All);
            dataSchema.IncludeEntity(FACT_CALC_SETTING.silPlanCutDictionary);
            return dataSchema;
        }

        /// <summary>
        /// Позволяет получить значение ключа сущности.
        /// </summary>
        /// <param name="fcs">Экземпляр сущности.</param>
        /// <returns>Значение ключа сущности.</returns>
        protected override Guid GetVal(FACT_CALC_SETTING fcs)
        {
            // GetSetting looks entries up by this same key.
            return fcs.FactCalcSettingID.Val;
        }

        /// <summary>
        /// Получает список процессов для работы с сущностью.
        /// </summary>
        /// <returns>Список процессов.</returns>
        public override List<IEntityHolderProcessDescriptor> GetEntityProcessDescriptors()
        {
            List<IEntityHolderProcessDescriptor> entityProcessDescriptors = base.GetEntityProcessDescriptors();

            // Outside demo mode saves go through INTERACTIVE_SAVE, which HandleProcess intercepts
            // locally to stamp EditDate. In demo mode plain Save is registered, and its local
            // stage goes straight to the base handler. Delete is registered in both modes.
            if (!AppProps.GetInstance().IsDemo)
            {
                entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("INTERACTIVE_SAVE", "IES.FACT_CALC_SETTING"));
                entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("INTERACTIVE_SAVE", "IES.PLAN_CUT_DICTIONARY"));
            }
            else
            {
                entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("Save", "IES.FACT_CALC_SETTING"));
                entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("Save", "IES.PLAN_CUT_DICTIONARY"));
            }
            entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("Delete", "IES.FACT_CALC_SETTING"));
            entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("Delete", "IES.PLAN_CUT_DICTIONARY"));

            // Registered without an entity name; at ApplyCentralChanges this process alone is
            // enough to trigger the refresh.
            entityProcessDescriptors.Add(new IEntityHolderProcessDescriptor("CreateSchetItemFactsMass"));

            return entityProcessDescriptors;
        }

        /// <summary>
        /// Возвращает список дополнительных процессов для выполнения на сервере.
        /// </summary>
        /// <returns>Список процессов.</returns>
        public override List<IEntityHolderProcessDescriptor> GetAdditionalServerProcessDescriptors()
        {
            List<IEntityHolderProcessDescriptor> additionalServerProcessDescriptors = base.GetAdditionalServerProcessDescriptors();
            // Without this registration GetDataFromServer would not receive the refresh process
            // that HandleProcess starts.
            additionalServerProcessDescriptors.Add(new IEntityHolderProcessDescriptor(FactCalcSettingHolder.RefreshFactCalcSettingHolder));
            return additionalServerProcessDescriptors;
        }

        /// <summary>
        /// Обрабатывает процесс.
        /// </summary>
        /// <param name="stage">Стадия процесса.</param>
        /// <param name="process">Процесс.</param>
        /// <param name="processOutput">Выходные данные процесса.</param>
        public override void HandleProcess(ProcessStage stage, RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case ProcessStage.ApplyLocalChanges:
                    // An interactive save of a FACT_CALC_SETTING only gets its EditDate set and
                    // returns without the base handler. Any other object, such as a
                    // PLAN_CUT_DICTIONARY, falls through to base. EditDate is the last tie-breaker
                    // in the TryGet orderings.
                    if (process.Name == "INTERACTIVE_SAVE")
                    {
                        FACT_CALC_SETTING fcs = process.Object as FACT_CALC_SETTING;
                        if (fcs != null)
                        {
                            fcs.EditDate.Val = LocalConfiguration.GetDateTime();
                            return;
                        }
                    }
                    base.HandleProcess(stage, process, processOutput);
                    break;
                case ProcessStage.ApplyCentralChanges:
                    // A Delete or CreateSchetItemFactsMass qualifies regardless of its object. A
                    // save qualifies only for a setting, or for a plan-cut dictionary whose
                    // sipFactCalcSetting value is set. Example: saving a dictionary with no
                    // setting link skips the refresh and reaches the plain base call further down.
                    bool needUpdateFactSchetOnServer = process.Name == "Delete" || process.Name == "CreateSchetItemFactsMass";
                    bool needUpdateFactSchetOnRemote = (process.Name == "INTERACTIVE_SAVE" || process.Name == "Save") &&
                        (process.Object is FACT_CALC_SETTING ? true : process.Object is PLAN_CUT_DICTIONARY && ((PLAN_CUT_DICTIONARY)process.Object).GetValues().GetValue(PLAN_CUT_DICTIONARY.sipFactCalcSetting).HasValue());
                    if (needUpdateFactSchetOnServer || needUpdateFactSchetOnRemote)
                    {
                        base.HandleProcess(stage, process, processOutput);

                        // The cache is refreshed after the base handler, before the recalculation
                        // is started below.
                        new RaldaVia.Common.Process(FactCalcSettingHolder.RefreshFactCalcSettingHolder).Run();

                        // A Delete of a setting also passes this check, because only the object
                        // type and demo mode are tested.
                        if (process.Object is FACT_CALC_SETTING && !AppProps.GetInstance().IsDemo)
                        {
                            CompositeProcess updateProcess = new CompositeProcess();
                            ProcessParameters parameterFactSchets = new ProcessParameters();
                            // The parameters map the setting's entity name to a one-value list
                            // holding its ID, typed by the ID's value type. They are wrapped in a
                            // composite with a single KERNEL_UPDATE step and run through
                            // ProcessFactory.
                            ProcessParameterValues processParams = new ProcessParameterValues(((FACT_CALC_SETTING)process.Object).FactCalcSettingID.GetValueType()) { ((FACT_CALC_SETTING)process.Object).FactCalcSettingID.Val };
                            parameterFactSchets.Add(((FACT_CALC_SETTING)process.Object).GetEntityName(), processParams);
                            updateProcess.Add("KERNEL_UPDATE", parameterFactSchets);
                            ProcessFactory.CreateProcess(updateProcess).Run();
                        }
                        break;
                    }
                    base.HandleProcess(stage, process, processOutput);
                    break;
                default:
                    base.HandleProcess(stage, process, processOutput);
                    break;
            }
        }

        /// <summary>
        /// Выполняет процесс получения данных на сервер.
        /// </summary>
        /// <param name="process">Процесс.</param>
        /// <param name="processOutput">Выходные данные процесса.</param>
        public override void GetDataFromServer(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            if (process.Name == RefreshFactCalcSettingHolder)
            {
                // SendOnServer is true only in demo mode; the local Refresh() runs in either mode.
                process.SendOnServer = AppProps.GetInstance().IsDemo;
                Refresh();
            }
            else
                base.GetDataFromServer(process, processOutput);
        }

        /// <summary>
        /// Пытается получить настройку расчета факта в статусе открытого периода.
        /// </summary>
        /// <param name="factCalcSetting">Настройка расчета факта.</param>
        /// <returns>True, если настройка найдена, иначе false.</returns>
        public bool TryGetOpenSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            // The lock covers both the query and the clone, and the finally block releases it even
            // if either throws.
            EnterReadLock();

            try
            {
                // Picks among settings that are not closed: the earliest PeriodYear, then the
                // earliest PeriodValue, then the latest EditDate. Example: open (2023, 4) and
                // (2024, 1) yield 2023/4, and two open (2023, 4) entries yield the later edited
                // one. With no open setting the result is null, so the method returns false.
                factCalcSetting = this.innerHashtable
                    .Values
                    .Where(fs => !fs.IsClosed.Val)
                    .OrderBy(fs => fs.PeriodYear.Val)
                    .ThenBy(fs => fs.PeriodValue.Val)
                    .ThenByDescending(fs => fs.EditDate.Val)
                    .FirstOrDefault()?.CloneByContext(GetDefaultDataSchema());
            }
            finally
            {
                ExitReadLock();
            }
            return factCalcSetting != null;
        }

        /// <summary>
        /// Пытается получить настройку расчета факта в статусе закрытого периода.
        /// </summary>
        /// <param name="factCalcSetting">Настройка расчета факта.</param>
        /// <returns>True, если настройка найдена, иначе false.</returns>
        public bool TryGetClosedSetting(out FACT_CALC_SETTING factCalcSetting)
        {
            EnterReadLock();

            try
            {
                // Mirrors the open search, but over closed settings with the latest year and
                // period first. Example: closed (2023, 12) and (2024, 2) yield 2024/2.
                factCalcSetting = this.innerHashtable
                    .Values
                    .Where(fs => fs.IsClosed.Val)
                    .OrderByDescending(fs => fs.PeriodYear.Val)
                    .ThenByDescending(fs => fs.PeriodValue.Val)
                    .ThenByDescending(fs => fs.EditDate.Val)
                    .FirstOrDefault()?.CloneByContext(GetDefaultDataSchema());
            }
            finally
            {
                ExitReadLock();
            }
            return factCalcSetting != null;
        }

        /// <summary>
        /// Позволяет получить данные из холдера по его же ключу.
        /// </summary>
        /// <param name="id">Значение ключа.</param>
        /// <returns>Возвращенные данные.</returns>
        public FACT_CALC_SETTING GetSetting(Guid id)
        {
            // Reads by the Guid key from GetVal and clones with the same default schema as the
            // TryGet readers, but without taking the read lock here.
            FACT_CALC_SETTING setting = this.GetByKey(id).CloneByContext(GetDefaultDataSchema());
            return setting;
        }
    }
}
