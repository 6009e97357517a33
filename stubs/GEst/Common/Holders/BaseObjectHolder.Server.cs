// Stands in for the framework's object holder, its notify half (GEst.Common.Holders.BaseObjectHolder): the
// holder hears of every save and delete of its stored entity (its notify keys) and then loads its table anew.
using System.Collections.Generic;
using GEst.Processes.LowLevel;
using RaldaVia.Common;

namespace GEst.Common.Holders
{
    public abstract partial class BaseObjectHolder<TKey, T>
    {
        public override List<ProcessKey> GetNotifyKeys()
        {
            var keys = base.GetNotifyKeys();
            foreach (string name in new[] { BaseObject.SaveProcessName, BaseObject.DeleteProcessName, KernelInsertProcess.Name, KernelUpdateProcess.Name, KernelDeleteProcess.Name })
                keys.Add(new ProcessKey(name, storedEntity));
            return keys;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            base.Notify(stage, process, processOutput);
            if (stage == NotifyStage.After && process.Object is T && IsLoaded && GetNotifyKeys().Exists(k => k.Matches(process)))
                Load();
        }
    }
}
