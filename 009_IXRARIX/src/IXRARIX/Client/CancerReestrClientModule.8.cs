/*
 * Supplies one anonymous entry object (context member, title, picture, Ctrl+Q shortcut string,
 * icon name, QuickAccess value of 0 and an empty nested object) to the collection given to
 * DefineCommands, and does so only when the context argument equals one fixed constant; for any
 * other context the collection is never called.
 */
using d6835a96ef9c4c4db6c838e1041e161b;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.CANCER;

namespace IXRARIX.Client
{
    internal class CancerReestrClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public void DefineCommands(__n0220de8a5e0ef3485eabfdb9 collection, cd09923a738443ba86eb0d243420b537 bo, string context, __n810846a3e6e862163b2e4f7f requestType)
        {
            // The match is plain string equality, so a context that differs even in case passes
            // nothing.
            if (context == __nad686e341e8e35b392aeb788.__ne392f72d6ed40ff7a52906d8)
            {
                collection.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = GetListRIZForCancerNapr.__n356f3fc6dd954bb9a5e9c6df,
                    Title = "Получить перечень РИЗ для оформления онкологического направления",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__ne21f6c3cc20a47d0a43bd08b,
                    Shortcut = "Ctrl+Q",
                    IconName = "Cancer Reestr",
                    QuickAccess = 0,
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
            }
        }
    }
}
