using RaldaVia.Client;

namespace ZENDATRA.Client
{
    /// <summary>
    /// Base of FilePatternForm; it adds no behaviour beyond RaldaViaDataForm.
    /// </summary>
    public class ZENDATRADataForm : RaldaViaDataForm
    {
        public ZENDATRADataForm()
            : base()
        {

        }
    }


}
