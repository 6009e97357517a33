using System;
using System.Runtime.Serialization;
using RaldaVia.Common.Database;
using RaldaVia.Common.Apartments;
using RaldaVia.Entities.Base;

namespace DataObjects
{
    /// <summary>
    /// Представляет сущность таблицы-пакета
    /// </summary>
    [Serializable]
    public class DataObjectBase : BaseForObjectWithPK
    {
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="DataObjectBase" />
        /// </summary>
        /// <param name="DataName">Тип данных</param>
        protected DataObjectBase(string DataName) : base(DataName) { }
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="DataObjectBase" />
        /// </summary>
        /// <param name="od">Источник данных</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected DataObjectBase(DataSource od, BaseApartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="DataObjectBase" />
        /// </summary>
        /// <param name="info">Сериализованный объект, содержащий информацию, необходимую для сериализации</param>
        /// <param name="context">Структура, содержащая контекстную информацию о потоке сериализации</param>
        protected DataObjectBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
