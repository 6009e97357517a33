/*
 * For the one matching context, hands the collection a single anonymous entry object tied to a
 * member of BindAplnF090DDSendPanel, using the F9 shortcut string, the DNSend icon name,
 * QuickAccess 0 and an empty nested object; other contexts produce nothing.
 */
using RaldaVia.Client;
using c3f2c4c490b04bd98a6e92c7c2d6b60b;
using d6835a96ef9c4c4db6c838e1041e161b;
using nf56832295f234bc58d9b3428e;
using __nfc46ae17c0e45919eeb2f09d;
using __n7ff719ceafc4a6e0f697c8bd;
using IXRARIX.Client.UI.DispDirect;

namespace IXRARIX.Client
{
    internal class DispDirectClientModule : ClientModuleBase, __n940e37f0addf4288b3100022
    {
        public void DefineCommands(__n0220de8a5e0ef3485eabfdb9 collection, cd09923a738443ba86eb0d243420b537 bo, string context, __n810846a3e6e862163b2e4f7f requestType)
        {
            if (context == __nad686e341e8e35b392aeb788.__ne392f72d6ed40ff7a52906d8)
            {
                // The picture value is the same PictureResources member used by
                // CancerReestrClientModule and DnListClientModule.
                collection.__nb36c337bc03c49f38dc3e9aa(new
                {
                    Context = BindAplnF090DDSendPanel.__nef62ff5841534218a976ca23,
                    Title = "Список аппликаций для отправки в ФРДД",
                    Picture = IXRARIX.Client.Pictures.PictureResources.__ne21f6c3cc20a47d0a43bd08b,
                    IconName = "DNSend",
                    QuickAccess = 0,
                    Shortcut = "F9",
                    __nf57dd953f19f4f4387ecab5d = new { }
                });
            }
        }
    }
}
