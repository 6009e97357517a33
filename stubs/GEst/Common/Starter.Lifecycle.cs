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

        public void AddComponent(ComponentKey key, Type type)
        {
            if (components.ContainsKey(key))
                throw new ArgumentException("Компонент уже зарегистрирован: " + key);
            components.Add(key, new ComponentInfo(key, type));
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
        /// Runs the schemas' rounds and makes the components. OnComponentsCreated lets a server starter
        /// register them before AfterStart.
        /// </summary>
        public virtual void StartSchemas()
        {
            CurrentStarter = this;
            foreach (var schema in schemas)
                schema.BeforeStart();
            foreach (var schema in schemas)
                schema.Start();
            foreach (var info in Components.Where(i => i.Instance == null))
                info.Instance = Activator.CreateInstance(info.ComponentType, true);
            foreach (var info in Components)
                (info.Instance as BaseHandler)?.Initialize(info);
            foreach (var info in Components)
                (info.Instance as RaldaVia.Common.Holders.IComponentManager)?.Initialize(this);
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
