/*
 * Passes six anonymous entry objects to the commands collection in a fixed order, gated by two
 * checks: a top-level boolean in features and one boolean in its nested "Features" table. Unlike
 * the sibling modules, it reads the nested table directly by key instead of through GetSubFeatures
 * and casts both values to bool, so a missing key throws rather than skipping. Once both checks
 * pass, nothing filters individual entries, so all six arrive together.
 */
using System.Collections;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using d6835a96ef9c4c4db6c838e1041e161b;
using nf56832295f234bc58d9b3428e;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.Edit.Components;
using IXRARIX.Client.UI.Cure;
using c4ec2dd22fbc4895a4db3b58eed823bc;

namespace IXRARIX.Client
{
    internal class ViewForForeignSMOClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public override void bad1ea9ae9a5455f96f9f304cae8f620(__n0220de8a5e0ef3485eabfdb9 commands, Hashtable features)
        {
            // Hashtable returns null for an absent key, and unboxing null with the bool cast
            // throws NullReferenceException, so this key must be present and must hold a bool.
            if (!(bool)features[__nca3c071acbee4cc099111ebe])
                return;

            // The cast yields null when "Features" is absent, and the indexing on the next line
            // would then throw NullReferenceException.
            var subFeatures = (Hashtable)features["Features"];
            if ((bool)subFeatures[__nad686e341e8e35b392aeb788.__n50f18fe4c8654eaa851c9310])
            {
                // ShowInNavigationBar is false on every entry here that sets it; only the F7 entry
                // leaves it out.
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = ControlCureNapr.__n7dc0b1a939e34af68ad7c31d__n903471bebf2548fd9fba3567,
                    Title = "Контроль оказания специализированной помощи",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                    IconName = "Control Cure Napr",
                    QuickAccess = 1,
                    ShowInNavigationBar = false,
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = ElectronicRegistryStuform.__nb8d8e65b59d143c7aefdc85e,
                    Title = "Обратная связь по статусу электронного реестра",
                    Shortcut = "Ctrl+P",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__nd5e9603f00804feb9d52e520,
                    IconName = "Electornyi reestr status",
                    QuickAccess = 0,
                    ShowInNavigationBar = false,
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
                // This entry sets only the context, title, F7 shortcut and empty nested object,
                // with no picture, icon name, QuickAccess or ShowInNavigationBar.
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = d04601728e854bc1a746007b.__nde1136c7a11348fa9ee145a7,
                    Title = "Просмотр НСИ",
                    Shortcut = "F7",
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = BiomaterialManagerPanel.RoutePanel,
                    Title = "Маршрутизация биоматериалов",
                    Shortcut = "F11",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                    IconName = "LBMaterialRoute",
                    QuickAccess = 0,
                    ShowInNavigationBar = false,
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
                // This entry and the next both take their context from members of the same class,
                // __n7540412696ec4af5a74be386, and both use QuickAccess 1, as does the first
                // entry.
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = __n7540412696ec4af5a74be386.__ne5e2a50094a040fe89dc209a,
                    Title = "Экспорт МЭС/ТФОМС",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                    IconName = "Export MES",
                    QuickAccess = 1,
                    ShowInNavigationBar = false,
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = __n7540412696ec4af5a74be386.__n2f80aa59dc994a57b83b7447,
                    Title = "Проверка прикрепления",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                    IconName = "Check Attach",
                    QuickAccess = 1,
                    ShowInNavigationBar = false,
                    __nf57dd953f19f4f4387ecab5d = new
                    {
                    }
                });
            }
        }
    }
}
