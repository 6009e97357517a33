/*
 * Overrides bad1ea9ae9a5455f96f9f304cae8f620: it reads sub-features from the features table
 * through GetSubFeatures and passes one anonymous entry object for a CashierMoneyProcessingPanel
 * member only when the single flag it checks equals true.
 */
using System.Collections;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using d6835a96ef9c4c4db6c838e1041e161b;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.Cashier;

namespace IXRARIX.Client
{
    internal class EconomistCashieringClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public override void bad1ea9ae9a5455f96f9f304cae8f620(__n0220de8a5e0ef3485eabfdb9 commands, Hashtable features)
        {
            var subFeatures = GetSubFeatures(features);

            if (subFeatures[__nad686e341e8e35b392aeb788.__nef5255de6c3146f2b950a39c] == true)
            {
                // The shortcut text sits inside Title after a tab character rather than in a
                // Shortcut property, and Icon is set in place of Picture.
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = CashierMoneyProcessingPanel.__nc91a1564b69d44079f603ed5,
                    Title = "Инкассация выручки\tCtrl+I",
                    IconName = "Economist",
                    Icon = IXRARIX.Client.Pictures.PictureResources.__nfe41eedc13a1413eb50e40c6,
                    __nf57dd953f19f4f4387ecab5d = new { }
                });
            }
        }
    }
}
