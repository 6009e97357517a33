// Stands in for the framework's low-level object processes (GEst.Processes.LowLevel: KernelInsertProcess,
// KernelUpdateProcess, KernelDeleteProcess) and their server handler (GEst.Processes.KernelProcessHandler),
// which also takes the objects' "Save" and "Delete": a process carrying one object, run on the server, that writes it into the server's store (Apartment.Root,
// the entity layer's in-memory stand-in for the database, written to the server app's data file when the process commits); handlers keyed on it hear of it (Notify).
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using RaldaVia.Common;

namespace GEst.Processes.LowLevel
{
    public static partial class KernelInsertProcess
    {
        public const string Name = "KERNEL_INSERT";

        public static Process Create(BaseObject bo) { return new Process(Name, bo); }
    }

    public static partial class KernelUpdateProcess
    {
        public const string Name = "KERNEL_UPDATE";

        public static Process Create(BaseObject bo) { return new Process(Name, bo); }
    }

    public static partial class KernelDeleteProcess
    {
        public const string Name = "KERNEL_DELETE";

        public static Process Create(BaseObject bo) { return new Process(Name, bo); }
    }
}

namespace GEst.Processes
{
    using GEst.Processes.LowLevel;

    public partial class KernelProcessHandler : BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(BaseObject.SaveProcessName, null));
            keys.Add(new ProcessKey(BaseObject.DeleteProcessName, null));
            keys.Add(new ProcessKey(KernelInsertProcess.Name, null));
            keys.Add(new ProcessKey(KernelUpdateProcess.Name, null));
            keys.Add(new ProcessKey(KernelDeleteProcess.Name, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            var bo = (BaseObject)process.Object;
            var stored = Apartment.Root.GetObjects(bo.DataName).FirstOrDefault(o => Equals(o.PrimaryKey, bo.PrimaryKey));
            // Children taken out of the object's lists (ChildList.RemoveAll) go from the store with it.
            foreach (ChildList children in bo.Fields.OfType<ChildList>())
            {
                foreach (BaseObject child in children.RemovedItems)
                    Apartment.Root.Remove(child);
                children.RemovedItems.Clear();
            }
            if (process.Name == KernelDeleteProcess.Name || process.Name == BaseObject.DeleteProcessName)
            {
                if (stored != null)
                {
                    Apartment.Root.Remove(stored);
                    // A deleted object leaves its parents' child lists, as its row leaves the database.
                    foreach (ParentField parent in stored.Fields.OfType<ParentField>().Where(f => f.Value != null).ToList())
                        parent.Value = null;
                }
            }
            else if (stored != null && stored != bo)
            {
                // Only the attributes the object holds are written over the stored ones.
                foreach (ObjectField field in bo.Fields)
                    if (field.IsAssigned && !(field is ChildList))
                        stored.Fields[field.Name].Value = field.Value;
            }
            else
            {
                bo.IsNew = false;
                Apartment.Root.Add(bo);
            }
            Apartment.RootChanged();
            processOutput.SetValue(process, bo.PrimaryKey);
        }
    }
}
