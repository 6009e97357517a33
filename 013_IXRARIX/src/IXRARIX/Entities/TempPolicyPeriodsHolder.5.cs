using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Holders;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Описывает холдер для временных периодов РП.
    /// </summary>
    public class TempPolicyPeriodsHolder : EntityHolder<DateTime, TEMP_POLICY_PERIOD>
    {
        /// <summary>
        /// Инициализирует экземпляр класса TempPolicyPeriodsHolder.
        /// </summary>
        public TempPolicyPeriodsHolder()
        {
            // This holder has an empty caption.
            this.base_name = "";
            cad94c8875b34bdabbc852b68162cbdb = "IES.TEMP_POLICY_PERIOD";
            // Set from demo mode, as in the plan-cut holder.
            __na837ac357140503680eecb6b = AppProps.GetInstance().IsDemo;

            CurrentHolder = this;
        }

        /// <summary>
        /// Описывает схему данных с настройкой периода РП по умолчанию.
        /// </summary>
        /// <returns>Схема данных.</returns>
        protected override DataSchema GetDefaultDataSchema()
        {
            DataSchema dataSchema = base.GetDefaultDataSchema();
            dataSchema.IncludeEntity(LinkDescriptor.All);
            return dataSchema;
        }

        /// <summary>
        /// Позволяет получить значение ключа сущности.
        /// </summary>
        /// <param name="tpp">Экземпляр сущности.</param>
        /// <returns>Значение ключа сущности.</returns>
        protected override DateTime GetVal(TEMP_POLICY_PERIOD tpp)
        {
            // Periods are keyed by their begin date. Two periods with the same begin value share
            // one key.
            return tpp.DateBegin.Val;
        }

        /// <summary>
        /// Возвращает список дополнительных процессов для выполнения на сервере.
        /// </summary>
        /// <returns>Список процессов.</returns>
        public override List<IEntityHolderProcessDescriptor> GetAdditionalServerProcessDescriptors()
        {
            List<IEntityHolderProcessDescriptor> optionsDescriptors = base.GetAdditionalServerProcessDescriptors();
            // Registers the refresh name that GetDataFromServer handles.
            optionsDescriptors.Add(new IEntityHolderProcessDescriptor("RefreshTempPolicyPeriodsHolder"));
            return optionsDescriptors;
        }

        /// <summary>
        /// Выполняет процесс получения данных на сервер.
        /// </summary>
        /// <param name="process">Процесс.</param>
        /// <param name="processOutput">Выходные данные процесса.</param>
        public override void GetDataFromServer(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            if (process.Name == "RefreshTempPolicyPeriodsHolder")
            {
                // Reloads the cache at once, unlike the delayed reload in the plan-cut holder.
                Refresh();
            }
            else
                base.GetDataFromServer(process, processOutput);
        }

        /// <summary>
        /// Возвращает дату окончания периода по дате начала.
        /// </summary>
        /// <param name="beginDate">Дата начала.</param>
        /// <returns>Дата окончания.</returns>
        public DateTime? GetEndDate(DateTime beginDate)
        {
            // Only an exact key match counts, time of day included. A date inside a period but not
            // equal to its begin returns null, as does a date with no period.
            if (this.ContainsKey(beginDate))
            {
                return this.GetByKey(beginDate).DateEnd.Val;
            }
            return null;
        }
    }
}
