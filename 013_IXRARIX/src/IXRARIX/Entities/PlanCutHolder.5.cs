using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Holders;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Описывает холдер для сущности "Словарь плановых срезов".
    /// </summary>
    public class PlanCutHolder : EntityHolder<Guid, PLAN_CUT_DICTIONARY>
    {
        /// <summary>
        /// Инициализирует экземпляр класса PlanCutHolder.
        /// </summary>
        public PlanCutHolder()
        {
            this.base_name = "Холдер срезов";
            // Fields set as they stand. The second one follows demo mode.
            cad94c8875b34bdabbc852b68162cbdb = "IES.PLAN_CUT_DICTIONARY";
            __na837ac357140503680eecb6b = AppProps.GetInstance().IsDemo;

            CurrentHolder = this;
        }

        /// <summary>
        /// Описывает схему данных с настройкой сущности "Словарь плановых срезов" по умолчанию.
        /// </summary>
        /// <returns>Схема данных.</returns>
        protected override DataSchema GetDefaultDataSchema()
        {
            DataSchema dataSchema = base.GetDefaultDataSchema();
            dataSchema.IncludeEntity(LinkDescriptor.All);
            // The default schema includes the status link alongside all links.
            dataSchema.IncludeEntity(PLAN_CUT_DICTIONARY.sichStatus);
            return dataSchema;
        }

        /// <summary>
        /// Позволяет получить значение ключа сущности.
        /// </summary>
        /// <param name="pcd">Экземпляр сущности.</param>
        /// <returns>Значение ключа сущности.</returns>
        protected override Guid GetVal(PLAN_CUT_DICTIONARY pcd)
        {
            return pcd.PlanCutDictionaryID.Val;
        }

        /// <summary>
        /// Возвращает список дополнительных процессов для выполнения на сервере.
        /// </summary>
        /// <returns>Список процессов.</returns>
        public override List<IEntityHolderProcessDescriptor> GetAdditionalServerProcessDescriptors()
        {
            List<IEntityHolderProcessDescriptor> optionsDescriptors = base.GetAdditionalServerProcessDescriptors();
            // Registers the refresh name that GetDataFromServer handles.
            optionsDescriptors.Add(new IEntityHolderProcessDescriptor("RefreshPlanCutProcess"));
            return optionsDescriptors;
        }

        /// <summary>
        /// Выполняет процесс получения данных с сервера.
        /// </summary>
        /// <param name="process">Процесс.</param>
        /// <param name="processOutput">Выходные данные процесса.</param>
        public override void GetDataFromServer(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            if (process.Name == "RefreshPlanCutProcess")
            {
                // The reload goes to ReloadHolderTask with a five-second delay instead of
                // reloading at once.
                ReloadHolderTask.GetInstance().ReloadHolder(this, TimeSpan.FromSeconds(5));
            }
            else
                base.GetDataFromServer(process, processOutput);
        }
    }
}
