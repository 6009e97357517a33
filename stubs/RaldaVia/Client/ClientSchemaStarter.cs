// Stand-in for the framework's client schema starter of the IES kind (RaldaVia.Client.ClientSchemaStarter):
// the schema's load-start actions and its class and entity types come first, then its components
// (holders, client modules, forms) registered by key, then the actions after the start.
using System;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public abstract partial class ClientSchemaStarter : SchemaStarter
    {
        protected ClientSchemaStarter(ClientStarter starter)
            : base(starter)
        {
        }

        public abstract string SchemaName { get; }

        public override string Name { get { return SchemaName; } }

        public override void BeforeStart()
        {
            LoadingStartActions();
            RegisterClassTypes();
        }

        public override void Start()
        {
            ClientModuleSchemaSpecificReg();
            RequestStartActions();
        }

        public override void AfterStart()
        {
            LoadStartActions();
        }

        /// <summary>Entity types and the classes that travel between client and server.</summary>
        public abstract void RegisterClassTypes();

        /// <summary>Holders, client modules and forms, each under its key.</summary>
        public abstract void ClientModuleSchemaSpecificReg();

        public virtual void LoadingStartActions()
        {
        }

        public virtual void RequestStartActions()
        {
        }

        public virtual void LoadStartActions()
        {
        }

        /// <summary>A class that travels in processes, known by name to the serializer.</summary>
        public void RegisterClass<T>(string name)
        {
            BinarySerializer.RegisterType<T>(name);
        }

        /// <summary>A component of the client (holder, module, form) under its key; a later registration replaces an earlier one.</summary>
        public void RegisterObjectType(ComponentKey key, Type type)
        {
            starter.OverrideComponent(key, type);
        }

        /// <summary>A process tracker under its process key.</summary>
        public void RegisterObjectType(ProcessKey key, Type type)
        {
            RegisterObjectType(new ComponentKey("ProcessTracker", key.UserID + "." + key.CommandID), type);
        }
    }
}
