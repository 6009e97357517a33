// Stand-in for the framework's data form (RaldaVia.Client.RaldaViaDataForm): the context it was opened in.
namespace RaldaVia.Client
{
    public partial class RaldaViaDataForm
    {
        /// <summary>The context of the process that opened the form (e.g. a list's context), or null.</summary>
        public string Context { get; set; }
    }
}
