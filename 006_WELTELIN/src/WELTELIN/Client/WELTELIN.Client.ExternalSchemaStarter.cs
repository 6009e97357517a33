/*
 * Hooks the WELTELIN schema into client startup by overriding base-class steps. It supplies the
 * schema namespace and registers entity object types and three client components in
 * Environment.InitializedComponents. The security, format and component initialization steps are
 * left empty.
 */
using WELTELIN.Client.Module.Administrator;
using WELTELIN.Entities;
using WELTELIN.Client.Executor;
using RaldaVia.Client.Core;
using RaldaVia.Common;
using RaldaVia.Common.Components;
using RaldaVia.Common.Core.ProgramLogger;
using RaldaVia.Common.Extensions;
using RaldaVia.Executor.Base;
using RaldaVia.Executor.Errors;

namespace WELTELIN.Client
{
    public class SchemaClientStarter : SchemaClientStarterBase
    {
        #region Constructors 
        public SchemaClientStarter(ISchemaStarter starter) : base(starter)
        {
        }
        #endregion
        #region Overridden methods 
        /// <summary>
        /// The returned name is also the first part of the command UI handler's component key, so
        /// changing it changes that key.
        /// </summary>
        public override string SchemaGetNamespace()
        {
            return "WELTELIN";
        }
        public override void SchemaEntityRegisterObjectTypes()
        {
            // Entity object types go into the same component registry that the client modules
            // below use.
            SchemaEntities.RegisterObjectTypes(Environment.InitializedComponents);
        }
        public override void SchemaRegisterClientModule()
        {
            Environment.InitializedComponents.RegisterComponent(DictionariesClientModule.Key, typeof(DictionariesClientModule));
            // The two modules supply their own Key, but the handler's key is built here from the
            // schema namespace and a fixed name.
            Environment.InitializedComponents.RegisterComponent(new ComponentKeys(SchemaGetNamespace(), "WELTELINClientCommandUIHandler"), typeof(WELTELINClientCommandUIHandler));
            Environment.InitializedComponents.RegisterComponent(AdministratorClientModule.Key, typeof(AdministratorClientModule));
        }
        /// <summary>
        /// This and the next two overrides are empty, so the schema adds nothing at the security,
        /// format or component initialization steps.
        /// </summary>
        public override void SchemaInitializeSecurityDictionary()
        {
        }
        public override void SchemaInitializeFormats()
        {
        }
        public override void SchemaInitializeComponents()
        {
        }
        #endregion
    }
}
