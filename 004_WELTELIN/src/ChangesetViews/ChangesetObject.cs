using System;
using RaldaVia.Common.Database;
using RaldaVia.Common.Database.MetaData;
using RaldaVia.Expressions.Base.Relations;
using RaldaVia.Common.Apartments;
using RaldaVia.Entities.Base.BindAttributes;
using RaldaVia.Expressions.Loading;
using RaldaVia.Entities.Base;
using System.Runtime.Serialization;

namespace ChangesetViews
{
    /// <summary>
    /// Представляет изменения в ФИАС
    /// </summary>
    [Serializable]
    public class ChangesetObject : BaseChangesetObject
    {
        /// <summary>
        /// Создает новый экземпляр <see cref="ChangesetObject" />
        /// </summary>
        public ChangesetObject()
        {
        }

        // конструкторы по умолчанию
        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ChangesetObject" />
        /// </summary>
        /// <param name="DataName">Тип данных объекта</param>
        protected ChangesetObject(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ChangesetObject" />
        /// </summary>
        /// <param name="od">Источник данных</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        protected ChangesetObject(DataSource od, BaseApartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ChangesetObject" />
        /// </summary>
        /// <param name="info">Сериализованный объект, содержащий информацию, необходимую для сериализации</param>
        /// <param name="context">Структура, содержащая контекстную информацию о потоке сериализации</param>
        protected ChangesetObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // overrides

        /// <summary>
        /// Создает запись объекта в БД
        /// </summary>
        /// <param name="od">Источник</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Объект, соответствующий заданной записи</returns>
        protected override BaseObject CreateNewObject(DataSource od, BaseApartment apartment, object pkValue)
        {
            // Returning this subclass here means records loaded through the base class come back
            // as ChangesetObject, not as the base type.
            return new ChangesetObject(od, apartment, pkValue);
        }
        /// <summary>
        /// Создает новый пустой объект
        /// </summary>
        /// <returns>Новый объект</returns>
        protected override BaseObject CloneObject()
        {
            // The copy gets the data name of this instance, so it keeps the same data type. It is
            // built without a source or key, so it is empty and carries no field values.
            return new ChangesetObject(Components.ObjectInfo.GetDataName(this));
        }
        /// <summary>
        /// Загружает меню при ПКМ для объекта
        /// </summary>
        /// <param name="f">Форма</param>
        /// <param name="o">Объект, для которого необходимо загрузить меню</param>
        /// <param name="DataName">Тип объекта</param>
        /// <param name="menu">Коллекция пунктов меню</param>
        public override void AddContextMenuItems(RaldaVia.Entities.Base.Forms.IDataForm f, BaseObject o, string DataName, RaldaVia.Entities.Base.Menu.MenuItemDefinationCollection menu)
        {
            // The second argument is the command name that identifies the action. The first is
            // only the caption the user sees.
            RaldaVia.Entities.Base.MenuItemDefination md = new RaldaVia.Entities.Base.MenuItemDefination("Просмотр изменений", "ShowChangesetDetails");
            Components.ContextMenu.SetVisible(md, true);
            // Only this entry is marked as default; the form-opening entry below is not.
            Components.Menu.SetDefault(md, true);
            // The icon is looked up as an embedded resource. The assembly name and the full
            // manifest resource name must both match exactly.
            Components.Common.AddIconResource(f, md, "WELTELIN.Client", "WELTELIN.Client.Resources.ViewChanges.ico");

            // This reassigns md, so after this line the first definition is no longer reachable
            // through this variable.
            md = new RaldaVia.Entities.Base.MenuItemDefination("Открыть форму объекта", "ShowHistoryForm");
            Components.ContextMenu.SetVisible(md, true);
            // This icon comes from a different assembly, so both names change together.
            Components.Common.AddIconResource(f, md, "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
        }
    }
}
