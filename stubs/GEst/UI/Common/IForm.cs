// Stand-in for the framework's form contract (GEst.UI.Common.IForm): a window that shows a data
// object and knows the client module that opened it.
namespace GEst.UI.Common
{
    public partial interface IForm
    {
        object Data { get; set; }

        object SchemaComponent { get; set; }
    }
}
