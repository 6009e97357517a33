// Stand-in for the framework's process arguments (RaldaVia.Common.Process.AddArgument): an argument is a
// parameter of the process, read on the server as any other.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public void AddArgument(string name, object value)
        {
            SetParameterValue(name, value);
        }
    }
}
