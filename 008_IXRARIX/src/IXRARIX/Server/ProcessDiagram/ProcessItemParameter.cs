using System;
using RaldaVia.Entities;
using RaldaVia.Entities.CaseModel;

namespace IXRARIX.Server.ProcessDiagram
{
    public class ProcessItemParameter
    {
        /// <summary>
        /// Наименование параметра
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Описание параметра для отображения в интерфейсе
        /// </summary>
		public string Description { get; set; }

		public Type SystemType { get; set; }

        /// <summary>
        /// Отображаемое значение
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Режим отображения параметра
        /// </summary>
		public string Mode { get; set; }

    }
    
}
