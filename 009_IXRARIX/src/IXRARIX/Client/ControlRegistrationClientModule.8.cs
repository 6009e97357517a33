/*
 * When DefineCommands receives the one matching context, it hands the collection two anonymous
 * entry objects in a fixed order. Each points at a different member of the same class
 * __nab102dfd73e64329b8146926, and both share the picture, icon name and QuickAccess value of 0;
 * any other context passes nothing.
 */
using d6835a96ef9c4c4db6c838e1041e161b;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using nf56832295f234bc58d9b3428e;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.Edit.Components;

namespace IXRARIX.Client
{
    internal class ControlRegistrationClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public void DefineCommands(__n0220de8a5e0ef3485eabfdb9 collection, cd09923a738443ba86eb0d243420b537 bo, string context, __n810846a3e6e862163b2e4f7f requestType)
        {
            if (context == __nad686e341e8e35b392aeb788.__ne392f72d6ed40ff7a52906d8)
            {
                // The two calls run one after the other with no check between them, so a context
                // match always produces both entries, first the Ctrl+R one and then the Ctrl+L
                // one.
                collection.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = __nab102dfd73e64329b8146926.__n7fbc3e3d00a74d37bcb98dfc,
                    Title = "Фиксация отказов в записи граждан на диспансеризацию и на профилактические медицинские осмотры",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__nd4c6dfb8fa274f5ab9bea62f,
                    IconName = "Control Registartion",
                    QuickAccess = 0,
                    Shortcut = "Ctrl+R",

                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
                // This entry differs from the one above only in its context member, title and
                // shortcut string; the picture and icon name are the same values.
                collection.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = __nab102dfd73e64329b8146926.__n6b776b8f090747a0955561fc,
                    Title = "Реестр записей на профилактический прием (осмотр, диспансеризации)",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__nd4c6dfb8fa274f5ab9bea62f,
                    IconName = "Control Registartion",
                    QuickAccess = 0,
                    Shortcut = "Ctrl+L",

                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
            }
        }
    }
}
