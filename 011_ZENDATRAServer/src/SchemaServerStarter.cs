using GEst.Common;
using SystemConfiguration = System.Configuration;
using RaldaVia.Common;
using ZENDATRA.Server.Handler;
using ZENDATRA.Entities;
using RaldaVia.Diagnostics;

namespace ZENDATRA.Server
{
    /// <summary>
    /// Инициализатор схемы ZENDATRA.
    /// </summary>
    public class SchemaServerStarter : SchemaStarter
    {
        /// <summary>
        /// Стартер.
        /// </summary>
        public SchemaServerStarter(Starter starter)
            : base(starter) { }

        /// <summary>
        /// Имя схемы.
        /// </summary>
        public override string Name{ get {return "ZENDATRA";} }

        /// <summary>
        /// Метод вызывается при загрузке схемы.
        /// </summary>
        public override void BeforeStart()
        {
            // Object types are registered before Start, so the component added there can rely on
            // the ZENDATRA entity types already existing.
            SchemaEntities.RegisterObjectTypes(starter);
        }

        /// <summary>
        /// Метод вызывается после загрузки схемы.
        /// </summary>
        public override void Start()
        {
            #pragma warning disable CS0612
            // The returned section is discarded; the call only forces the "ZENDATRA.Server"
            // configuration section to be read and its handler run. CS0612 is suppressed because
            // the call is marked obsolete.
            SystemConfiguration.ConfigurationManager.GetSection("ZENDATRA.Server");
            #pragma warning restore CS0612

            // The component is keyed by schema name plus holder class name, e.g. "ZENDATRA" and
            // "LoadSettingsHolder".
            starter.
                AddComponent(
                    new ComponentKey(this.Name, nameof(LoadSettingsHolder)),
                    typeof(LoadSettingsHolder));

        }
    }
}
