/*
 * A RaldaViaDataForm subclass that adds only a public parameterless constructor.
 */
namespace Forms
{
    public class CustomDataForm : RaldaVia.Client.RaldaViaDataForm
    {
        public CustomDataForm()
        {
        }
    }
}
