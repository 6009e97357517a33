/*
 * Client schema starter named WELTELIN. It registers the schema's entity types and maps feature
 * keys to the two client module classes and the command UI handler. Commands, forms and reports
 * register nothing.
 */
using WELTELIN.Entities;
using RaldaVia.Common;
using GEst.UI.Common;
using System.Windows.Forms;
using RaldaVia.Expressions;
using RaldaVia.Entities;

namespace WELTELIN.Client
{
    public class SchemaClientStarter : RaldaVia.Client.ClientSchemaStarterBase
    {
        public SchemaClientStarter(GEst.Client.Configuration.GESClientConfigurationSectionStarter starter) : base(starter)
        {
        }

        public override string Name
        {
            get
            {
                return "WELTELIN";
            }
        }

        public override void RegisterObjectTypesB()
        {
            // Entity registration is delegated to SchemaEntities, which writes into the inherited
            // entityTypes table.
            SchemaEntities.RegisterObjectTypes(entityTypes);
        }

        public override void RegisterCustomTypes()
        {
            entityTypes.Add(DictionariesClientModule.Key, typeof(DictionariesClientModule));
            // This key is built from Name, so renaming the schema changes the key the handler is
            // registered under.
            entityTypes.Add(new RaldaVia.Common.FeatureKeyString(this.Name, "WELTELINClientCommandUIHandler"), typeof(WELTELINClientCommandUIHandler));
            entityTypes.Add(AdministratorClientModule.Key, typeof(AdministratorClientModule));
        }

        public override void RegisterCommands()
        {
        }

        public override void RegisterForms()
        {
        }

        public override void RegisterReports()
        {
        }
    }
}
