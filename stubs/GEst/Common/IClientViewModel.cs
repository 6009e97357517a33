// Stands in for the framework's client view-model contract (GEst.Common.IClientViewModel): a choice screen's model
// that loads the state of the objects it was opened for and builds the process that applies the choice.
using System.Collections.Generic;
using RaldaVia.Common;

namespace GEst.Common
{
    public interface IClientViewModel
    {
        void LoadItemsState(IEnumerable<BaseObject> objects);
        Process CreateProcess();
    }
}
