// Stands in for the framework's application-server contract shared by client and server (RaldaVia.Common).
//
// How a process travels (the contract between the client side and the server app 014):
// - Process and ProcessOutput are [Serializable]; they go by value through .NET Remoting.
// - The server (GEst.Server.ApplicationServer, a MarshalByRefObject implementing IApplicationServer)
//   is published by 014 under the URI ApplicationServerInfo.ObjectUri on the TCP channel its exe.config
//   names (port 8085 in 014's settings): tcp://<host>:8085/GEst.Server.rem
// - The client (application name "GEst.Client") configures Remoting from its exe.config, gets a proxy with
//   (IApplicationServer)Activator.GetObject(typeof(IApplicationServer), url) and sets Process.Runner to a
//   runner of its own (its modules first; SendOnServer == true sends the process to the proxy's Run).
// - Run runs the handler found for process.Name (then the process's children) and answers a ProcessOutput:
//   values keyed by process (output[process], keyed by Process.ID) or by name (output["key"]), plus Errors.
//   A handler's exception comes back to the caller as the exception.
// - On the server, Process.Runner is the application server itself, so process.Run() runs in place.
namespace RaldaVia.Common
{
    /// <summary>
    /// Runs a process by name and answers its output.
    /// </summary>
    public interface IApplicationServer
    {
        ProcessOutput Run(Process process);
    }

    /// <summary>
    /// Where the application server is published.
    /// </summary>
    public static partial class ApplicationServerInfo
    {
        public const string ObjectUri = "GEst.Server.rem";
        public const string ClientApplicationName = "GEst.Client";
    }
}
