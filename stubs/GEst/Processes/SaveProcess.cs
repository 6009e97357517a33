// Stands in for the framework's object processes (GEst.Processes.SaveProcess, DeleteProcess): the processes
// "Save" and "Delete" carrying one object, taken on the server by KernelProcessHandler (and heard by the
// handlers whose notify keys name the object's entity).
using GEst.Common;
using RaldaVia.Common;

namespace GEst.Processes
{
    public static partial class SaveProcess
    {
        public static Process Create(BaseObject bo) { return new Process(BaseObject.SaveProcessName, bo); }

        public static ProcessOutput Run(BaseObject bo) { return Create(bo).Run(); }
    }

    public static partial class DeleteProcess
    {
        public static Process Create(BaseObject bo) { return new Process(BaseObject.DeleteProcessName, bo); }

        public static ProcessOutput Run(BaseObject bo) { return Create(bo).Run(); }
    }
}
