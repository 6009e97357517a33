using GEst.Common;

using RaldaVia.Common;



namespace ZENDATRA.Client
{
    /// <summary>
    /// Стартер модели на клиенте
    /// </summary>
    public class SchemaClientStarter : SchemaStarter
    {
        /// <summary>
        /// Конструктор с указанием объекта стартера клиента
        /// </summary>
        /// <param name="starter">объект стартера клиента</param>
        public SchemaClientStarter(Starter starter)
            : base(starter)
        { }

        /// <summary>
        /// Наименование схемы
        /// </summary>
        public override string Name
        {
            // Also the first part of the component key in Start, so changing it changes that key.
            get { return "ZENDATRA"; }
        }

        /// <summary>
        /// Событие, происходящее при старте схемы, прежде чем запустить предопределенные компоненты
        /// </summary>
        public override void BeforeStart()
        {
            // Entity types are registered before the predefined components start, so they are
            // known by then.
            ZENDATRA.Entities.SchemaEntities.RegisterObjectTypes(starter);
        }

        /// <summary>
        /// Событие старта схемы
        /// </summary>
        public override void Start()
        {
            // The module is registered under a key made of the schema name and the module name.
            starter.AddComponent(new ComponentKey(Name, "LoadSettingsClientModule"), typeof(LoadSettingsClientModule));
        }

        /// <summary>
        /// Событие, происходящее после запуска компонентов
        /// </summary>
        public override void AfterStart()
        {
            // executed after starting components
        }

        /// <summary>
        /// Событие, происходящее при останове схемы, прежде чем остановить предопределенные компоненты
        /// </summary>
        public override void BeforeStop()
        {
            // executed before stopping components
        }

        /// <summary>
        /// Событие останова схемы
        /// </summary>
        public override void Stop()
        {
        }
    }
}
