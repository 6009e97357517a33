// Data forms that the FLK schema module (FlkSchemaClientModule) opens for the schema's menus, items,
// types and settings, in the namespace the module imports; no file held them.
// Each shows the object it is opened on with a bound box per field (AutoDataForm).
using RaldaVia.Client;

namespace IES.InsuredRightsProtect.Client.FlkSchemaClientModule.Forms
{
    public class SchemaMenuEditorForm : AutoDataForm { }
    public class SchemaItemEditorForm : AutoDataForm { }
    public class SchemaTypeEditorForm : AutoDataForm { }
    public class SchemaSettingsEditorForm : AutoDataForm { }
    public class SchemaSettingItemsEditorForm : AutoDataForm { }
}
