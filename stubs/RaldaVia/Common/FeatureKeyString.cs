// Stand-in for the framework's module key (RaldaVia.Common.FeatureKeyString): a component key made of
// the schema name and the module's name.
namespace RaldaVia.Common
{
    public partial class FeatureKeyString : ComponentKey
    {
        public FeatureKeyString(string schema, string name)
            : base(schema, name)
        {
        }
    }
}
