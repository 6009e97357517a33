/*
 * Hosts the service under the code IES. RegisterTypes registers the shared components and then
 * this module's expression and plan-fact entity types under string names. It also gives the two
 * time-conversion expressions a logger in the lexem category. StartServices logs the inbound
 * connection-string setting only when it has a value. It then attaches the MonitoringLogger and
 * FLogger handlers and registers the diagram monitoring request handler. The stop and shutdown
 * hooks do nothing.
 */
namespace IesHost
{
    using __n32b56f3e7f592ea3b6995997;
    using eb;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;
    using RaldaVia.Server;

    internal class IesBootstrap : ServiceHostBase
    {
        public IesBootstrap(ServiceStarter starter) : base(starter)
        {
        }

        public override string GetServiceCode() => "IES";

        public override void RegisterTypes()
        {
            ComponentRegistry.RegisterComponents();
            // Each registration uses the class name itself as its string name and passes a null
            // IType.
            TypeRegistry.RegisterType<IXRARIX.Expression.UnixTimeToTimestamp>("UnixTimeToTimestamp", (IType)null);
            // Only the two time-conversion expressions also get a logger, registered in the lexem
            // category under the same name and type.
            Logger.RegisterLogger("lexem", "UnixTimeToTimestamp", typeof(IXRARIX.Expression.UnixTimeToTimestamp));
            TypeRegistry.RegisterType<IXRARIX.Expression.TimestampToUnixTime>("TimestampToUnixTime", (IType)null);
            Logger.RegisterLogger("lexem", "TimestampToUnixTime", typeof(IXRARIX.Expression.TimestampToUnixTime));
            TypeRegistry.RegisterType<IXRARIX.Processes.PlanFact.LinkAttributeKey>("LinkAttributeKey", (IType)null);
            TypeRegistry.RegisterType<IXRARIX.Entities.SingleResult>("SingleResult", (IType)null);
            TypeRegistry.RegisterType<IXRARIX.Entities.QueueResult>("QueueResult", (IType)null);
            TypeRegistry.RegisterType<IXRARIX.Entities.PlanFact.PlanColumn>("PlanColumn", (IType)null);
            TypeRegistry.RegisterType<IXRARIX.Entities.PlanFact.PlanSection>("PlanSection", (IType)null);
            TypeRegistry.RegisterType<IXRARIX.Entities.PlanFact.PlanPosition>("PlanPosition", (IType)null);
            TypeRegistry.RegisterType<IXRARIX.Entities.PlanFact.PlanFactList>("PlanFactList", (IType)null);
        }

        public override void StartServices()
        {
            var connectionString = Settings.GetAppSetting(key: "GosznakMessageIn");
            // A missing or empty setting is skipped, so nothing is logged under the loader's alias
            // in that case.
            if (!connectionString.IsNullOrEmpty())
            {
                Logger.Log(
                    alias: SchetLoader.LogAlias,
                    objectList: connectionString);
            }

            MonitoringLogger.AddHandlers();
            FLogger.AddHandlers();
            // The handler's name is the same string as its class name.
            RequestHandlersRegistrator.AddHandle(
                handle: new IXRARIX.Server.ProcessDiagram.DiagramMonitoringServer(name: "DiagramMonitoringServer"));
        }

        /// <summary>
        /// Both stop hooks are empty, so this host adds no work to stopping or shutdown.
        /// </summary>
        public override void OnStop()
        {
        }

        public override void OnShutdown()
        {
        }
    }
}
