/*
 * Gives the collection one anonymous entry object, bound to a member of GetDNListForm with the
 * DNList icon name and the Ctrl+R shortcut string, and only when DefineCommands receives the
 * single context constant checked below.
 */
using d6835a96ef9c4c4db6c838e1041e161b;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.DN;

namespace IXRARIX.Client
{
    internal class DnListClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public void DefineCommands(__n0220de8a5e0ef3485eabfdb9 collection, cd09923a738443ba86eb0d243420b537 bo, string context, __n810846a3e6e862163b2e4f7f requestType)
        {
            if (context == __nad686e341e8e35b392aeb788.__ne392f72d6ed40ff7a52906d8)
            {
                // Property order inside this anonymous object differs from the sibling modules,
                // with Shortcut last, but it carries the same set of property names.
                collection.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = GetDNListForm.__n13b0c04a8a384c149979ef4b,
                    Title = "Карантинный журнал",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__ne21f6c3cc20a47d0a43bd08b,
                    IconName = "DNList",
                    QuickAccess = 0,
                    __nf57dd953f19f4f4387ecab5d = new { },
                    Shortcut = "Ctrl+R"
                });
            }
        }
    }
}
