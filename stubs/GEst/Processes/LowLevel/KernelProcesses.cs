// Stands in for the framework's low-level object processes (GEst.Processes.LowLevel: KernelInsertProcess,
// KernelUpdateProcess, KernelDeleteProcess) and their server handler (GEst.Processes.KernelProcessHandler),
// which also takes the objects' "Save" and "Delete": a process carrying one object, run on the server, that writes it into the server's store (Apartment.Root,
// the entity layer's in-memory stand-in for the database, written to the server app's data file when the process commits;
// a new object enters it only here, with the new objects it carries; what it changes there is put back when the run
// fails, ServerProcessor); handlers keyed on it hear of it (Notify).
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Server.Processing;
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
            // as the database refuses a row without its key, a save of an object without one stores nothing and says so
            if (bo.PrimaryKey == null && process.Name != KernelDeleteProcess.Name && process.Name != BaseObject.DeleteProcessName)
                throw new System.InvalidOperationException("Объект " + bo.DataName + " не сохранён: не задан ключ " + bo.Description.PrimaryKey?.Name);
            var stored = Stored(bo);
            // Children taken out of the object's lists (ChildList.RemoveAll) go from the store with it.
            foreach (ChildList children in bo.Fields.OfType<ChildList>())
            {
                foreach (BaseObject child in children.RemovedItems)
                {
                    var storedChild = Stored(child);
                    if (storedChild != null)
                        ServerProcessor.Changing(storedChild);
                    Apartment.Root.Remove(child);
                    // a child received leaves the stored parent's list
                    if (storedChild != null && storedChild != child)
                        foreach (ParentField parent in storedChild.Fields.OfType<ParentField>().Where(f => f.Value != null).ToList())
                            parent.Value = null;
                }
                children.RemovedItems.Clear();
            }
            if (process.Name == KernelDeleteProcess.Name || process.Name == BaseObject.DeleteProcessName)
            {
                if (stored != null)
                {
                    ServerProcessor.Changing(stored);
                    Apartment.Root.Remove(stored);
                    // A deleted object leaves its parents' child lists, as its row leaves the database.
                    foreach (ParentField parent in stored.Fields.OfType<ParentField>().Where(f => f.Value != null).ToList())
                        parent.Value = null;
                }
            }
            else
                Store(bo, new Dictionary<BaseObject, BaseObject>());
            Apartment.RootChanged();
            processOutput.SetValue(process, bo.PrimaryKey);
        }

        static BaseObject Stored(BaseObject bo)
        {
            return bo.PrimaryKey == null ? null : Apartment.Root.Find(bo.Description, bo.PrimaryKey);
        }

        /// <summary>Stores the object (a new one, or one received: the stored one of its key takes the attributes it
        /// holds) with the objects of its child lists; what it links to is the stored object of that key, a new
        /// object being stored with it. Answers the stored object.</summary>
        static BaseObject Store(BaseObject bo, Dictionary<BaseObject, BaseObject> done)
        {
            BaseObject target;
            if (done.TryGetValue(bo, out target))
                return target;
            target = Stored(bo) ?? bo;
            done[bo] = target;
            ServerProcessor.Changing(target);
            if (target == bo && bo.PrimaryKey != null)   // (an object without a key is not kept)
            {
                bo.IsNew = false;
                Apartment.Root.Add(bo);
            }
            foreach (ObjectField field in bo.Fields)
            {
                if (field is ChildList children)
                    foreach (BaseObject child in children)
                        Store(child, done);
                else if (field.IsAssigned)
                {
                    object value = field.Value;
                    var linked = value as BaseObject;
                    BaseObject storedLink;
                    if (linked != null)
                        value = done.TryGetValue(linked, out storedLink) ? storedLink : Stored(linked) ?? (linked.IsNew ? Store(linked, done) : linked);
                    if (target != bo || (linked != null && value != linked))
                        target.Fields[field.Name].Value = value;
                }
            }
            return target;
        }
    }
}
