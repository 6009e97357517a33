// Stands in for the framework's starter (GEst.Common.Starter, SchemaStarter), their lifecycle and component
// half: schema starters run in rounds (BeforeStart, Start, components made, AfterStart); components are added
// and overridden by ComponentKey and made once at start.
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace GEst.Common
{
    public partial class Starter
    {
        private readonly Dictionary<ComponentKey, ComponentInfo> components = new Dictionary<ComponentKey, ComponentInfo>();
        private readonly List<ComponentKey> componentOrder = new List<ComponentKey>();
        private readonly List<SchemaStarter> schemas = new List<SchemaStarter>();

        public IList<SchemaStarter> Schemas { get { return schemas; } }

        public IEnumerable<ComponentInfo> Components { get { return componentOrder.Select(k => components[k]); } }

        public void AddSchema(SchemaStarter schema) { schemas.Add(schema); }

        /// <summary>
        /// The server's mode: a component starts when its ActualStartup has this flag.
        /// </summary>
        public GEst.StartupType StartupMode { get; set; } = GEst.StartupType.Server;

        public void AddComponent(ComponentKey key, Type type)
        {
            AddComponent(key, type, GEst.StartupType.Automatic);
        }

        public void AddComponent(ComponentKey key, Type type, GEst.StartupType startup)
        {
            if (components.ContainsKey(key))
                throw new ArgumentException("Компонент уже зарегистрирован: " + key);
            components.Add(key, new ComponentInfo(key, type) { ActualStartup = startup });
            componentOrder.Add(key);
        }

        /// <summary>
        /// Puts type in the place of the component under key (adds it when there is none yet).
        /// </summary>
        public void OverrideComponent(ComponentKey key, Type type)
        {
            ComponentInfo info;
            if (components.TryGetValue(key, out info))
                info.ComponentType = type;
            else
                AddComponent(key, type);
        }

        public bool TryGetComponentInfo(ComponentKey key, out ComponentInfo componentInfo)
        {
            return components.TryGetValue(key, out componentInfo);
        }

        public object GetComponent(ComponentKey key)
        {
            ComponentInfo info;
            return components.TryGetValue(key, out info) ? info.Instance : null;
        }

        /// <summary>
        /// Runs the schemas' rounds and makes the components; component managers get the starter first, so that
        /// they may change the start type of the components after them; a component whose start type leaves out
        /// the server's mode is not kept. OnComponentsCreated lets a server starter register them before AfterStart.
        /// </summary>
        public virtual void StartSchemas()
        {
            CurrentStarter = this;
            foreach (var schema in schemas)
                schema.BeforeStart();
            // the server's store, from its data file, before any component reads it
            Apartment.ReadDataFile();
            foreach (var schema in schemas)
                schema.Start();
            foreach (var info in Components.Where(i => i.Instance == null))
                info.Instance = Activator.CreateInstance(info.ComponentType, true);
            foreach (var info in Components)
                (info.Instance as RaldaVia.Common.Holders.IComponentManager)?.Initialize(this);
            foreach (var info in Components)
            {
                if ((info.ActualStartup & StartupMode) == 0)
                    info.Instance = null;
                else
                    (info.Instance as BaseHandler)?.Initialize(info);
            }
            OnComponentsCreated();
            foreach (var schema in schemas)
            {
                schema.AfterStart();
                TraceWrapper.WriteLine("Схема " + schema.Name + " запущена", "Starter", RaldaVia.Common.Logging.LogLevel.Info);
            }
        }

        protected virtual void OnComponentsCreated() { }
    }

    public abstract partial class SchemaStarter
    {
        public virtual void AfterStart() { }
    }
}
