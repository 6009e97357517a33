// Stand-in for the framework's process (RaldaVia.Common.Process): a new process of the same name,
// object and parameters, to run again later (an export once its parameters are collected).
namespace RaldaVia.Common
{
    public partial class Process
    {
        public Process(Process process) : this(process.Name, process.Object)
        {
            foreach (var parameter in process.parameters)
                parameters[parameter.Key] = parameter.Value;
        }
    }
}
