// Stand-in for the framework's GEst.UI.ObjectList.StylesHolder: the list styles read from the
// configuration section "StandardListStyles" (none when the section is absent).
using System.Configuration;

namespace GEst.UI.ObjectList
{
    public partial class StylesHolder : ConfigurationSection
    {
        public static StylesHolder CurrentHolder { get; set; }
    }
}
