/*
 * Lists the events a diagram node can report: entering, leaving, logging.
 */
namespace IXRARIX.Server.ProcessDiagram
{
    public enum ProcessItemAction
    {
        ProcessEntered,
        ProcessOut,
        ProcessLog
    }
}
