/*
 * For the one matching context, inspects a nested value in bo under the Amb and INC_KANAL keys and
 * passes a single anonymous entry object for a SurveyForm member to the collection only when its
 * USE_FOR_DNCARD__c field holds false.
 */
using d6835a96ef9c4c4db6c838e1041e161b;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using RaldaVia.Client;
using IXRARIX.Client.UI.Edit.Components;

namespace IXRARIX.Client
{
    internal class SurveyClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public void DefineCommands(__n0220de8a5e0ef3485eabfdb9 collection, cd09923a738443ba86eb0d243420b537 bo, string context, __n810846a3e6e862163b2e4f7f requestType)
        {
            if (context == __nad686e341e8e35b392aeb788.__ne392f72d6ed40ff7a52906d8)
            {
                // The null checks run left to right and stop at the first null, so each deeper
                // lookup happens only after the level above it is non-null; a null at any level,
                // or a flag that is true, passes nothing.
                if (bo[__ndfd55443596d4c978502d0e9]["Amb"] != null &&
                    bo[__ndfd55443596d4c978502d0e9]["Amb"]["INC_KANAL"] != null &&
                    bo[__ndfd55443596d4c978502d0e9]["Amb"]["INC_KANAL"]["USE_FOR_DNCARD__c"] != null &&
                    (bool)bo[__ndfd55443596d4c978502d0e9]["Amb"]["INC_KANAL"]["USE_FOR_DNCARD__c"] == false)
                {
                    collection.__nb36c337bc03c49f38dc3e9aa(new
                    {
                        Context = SurveyForm.__nd239caa52bdd475598c830a6,
                        Title = "Опросник по пациенту",
                        Picture = IXRARIX.Client.Pictures.PictureResources.__n84cc8e2d7a284ca9aee936ff,
                        IconName = "Control Survery",
                        QuickAccess = 0,
                        Shortcut = "Ctrl+Q",
                        __nf57dd953f19f4f4387ecab5d = new
                        {
                        }
                    });
                }
            }
        }
    }
}
