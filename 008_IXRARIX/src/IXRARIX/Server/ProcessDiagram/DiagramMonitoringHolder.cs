using GEst.Threading;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram;

internal class DiagramMonitoringHolder : HolderBase
{
    public static readonly ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", "DiagramMonitoringHolder");

    public DiagramMonitoringHolder()
    {
        Description = "Холдер мониторинга диаграммы серверных процессов";
    }

    /// <summary>
    /// The thread is created at load and handed to start through data under "_serverThread".
    /// </summary>
    protected override void OnLoad(Dictionary<string, object> data)
    {
        var thread = new DiagramMonitoringServer("DiagramMonitoringServerThread");
        data["_serverThread"] = thread;
        base.OnLoad(data);
    }

    protected override void OnStart(Dictionary<string, object> data)
    {
        // OnStart depends on OnLoad having put the thread in data.
        _serverThread = (DiagramMonitoringServer)data["_serverThread"];

        _serverThread.StartServer();
        _serverThread.Start();
        base.OnStart(data);
    }

    public override Dictionary<string, SafeLoopThread> GetThreads()
    {
        return new Dictionary<string, SafeLoopThread>
        {
            ["DiagramMonitoringServerThread"] = _serverThread
        };
    }

    protected override void OnStop()
    {
        // The thread is stopped after the base stop; OnUnload clears the reference, so GetThreads
        // then returns a null entry. Stopping the listener ends the accept the thread waits in.
        _serverThread.StopServer();
        base.OnStop();
        _serverThread.Stop();
    }

    protected override void OnUnload()
    {
        base.OnUnload();
        _serverThread = null;
    }

    DiagramMonitoringServer _serverThread;
}
