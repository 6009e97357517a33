/*
 * Reads the sub-features of the features table through GetSubFeatures and, when the one flag it
 * checks equals true, passes a minimal anonymous entry object holding only a context member and a
 * title; any other value passes nothing.
 */
using System.Collections;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using d6835a96ef9c4c4db6c838e1041e161b;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.VITCASE;

namespace IXRARIX.Client
{
    internal class VCRSClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public override void bad1ea9ae9a5455f96f9f304cae8f620(__n0220de8a5e0ef3485eabfdb9 commands, Hashtable features)
        {
            var subFeatures = GetSubFeatures(features);

            if (subFeatures[__nad686e341e8e35b392aeb788.__n7787cb48e09a4511b5c23279] == true)
            {
                commands.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = __n27541ce094784f569d4b40b6.__n97cc31a63e29485aab51392d,
                    Title = "Реестр ВИЧ-больных"
                });
            }
        }
    }
}
