/*
 * Passes one anonymous entry object to the collection given to DefineCommands, pointing at a
 * member of RegisterFromERP with the ERP icon name and the Ctrl+R shortcut string, but only for
 * the single context constant that the check below compares against.
 */
using d6835a96ef9c4c4db6c838e1041e161b;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using nf56832295f234bc58d9b3428e;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.Crutch;

namespace IXRARIX.Client
{
    internal class CrutchClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public void DefineCommands(__n0220de8a5e0ef3485eabfdb9 collection, cd09923a738443ba86eb0d243420b537 bo, string context, __n810846a3e6e862163b2e4f7f requestType)
        {
            // Every other context value returns without calling the collection at all.
            if (context == __nad686e341e8e35b392aeb788.__ne392f72d6ed40ff7a52906d8)
            {
                collection.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = IXRARIX.Client.UI.Crutch.RegisterFromERP.__nc0f9aa45d47649b18d35a595,
                    Title = "Зарегистировать умершего из ЕРП",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                    IconName = "ERP",
                    QuickAccess = 0,
                    Shortcut = "Ctrl+R",
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
            }
        }
    }
}
