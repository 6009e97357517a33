/*
 * An event handler whose Exec accepts any process and does nothing.
 */
using RaldaVia.Common;

namespace IXRARIX.Common
{
    public class EmptyHandler : EventHandler
    {
        public override void Exec(Process process, ProcessOutput processOutput) { }
    }
}
