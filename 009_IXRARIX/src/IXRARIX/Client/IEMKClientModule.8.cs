/*
 * Checks two sub-feature flags from the features table, each on its own, and passes a separate
 * anonymous entry object for each flag that equals true, so the collection may receive none, one
 * or both entries, in the order shown.
 */
using System.Collections;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using d6835a96ef9c4c4db6c838e1041e161b;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.IEMK;

namespace IXRARIX.Client
{
    internal class IEMKClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public override void bad1ea9ae9a5455f96f9f304cae8f620(__n0220de8a5e0ef3485eabfdb9 commands, Hashtable features)
        {
            var subFeatures = GetSubFeatures(features);

            if (subFeatures[__nad686e341e8e35b392aeb788.__n533ec03251ed4485af6537d1] == true)
            {
                // This entry carries only a context member and a title, with no picture, icon
                // name, shortcut or nested object.
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = IEMKViewWindow.__n4015603aace94c58aee6ff5c,
                    Title = "Открыть внешнее ИЭМК"
                });
            }

            // This check does not depend on the first one, so the entry below is passed even when
            // the first flag is not true.
            if (subFeatures[__nad686e341e8e35b392aeb788.__nf22fe8619aa44e7fa758fa53] == true)
            {
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = TestIEMKForm.__na1dc2a62930343b68fd18a91,
                    Title = "Работа с архитектурой ИЭМК (тестирование)",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                    IconName = "Test IEMK Arh",
                    QuickAccess = 1,
                    ShowInNavigationBar = false,
                    __nf57dd953f19f4f4387ecab5d = new { }
                });
            }
        }
    }
}
