/*
 * Three actions for a process item: entered, out and log.
 */
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum ProcessItemAction
    {
        ProcessEntered,
        ProcessOut,
        ProcessLog
    }
}
