namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// A diagram item that repeats its request until it is answered (FrzlCreateProcessItem); written from its one
    /// implementer, no member of it is called.
    /// </summary>
    public interface IProcessItemRetry
    {
    }
}
