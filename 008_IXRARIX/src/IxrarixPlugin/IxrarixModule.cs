/*
 * Plugs the "IXRARIX" module into the host. RegisterClasses registers expression and plan-fact
 * types by name, and StartServices prepares a message folder path and starts services, including a
 * DiagramMonitoringServer. Shutdown and Finish are empty overrides.
 */
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Expression;
using IXRARIX.Processes.PlanFact;
using IXRARIX.Server.ProcessDiagram;

namespace IxrarixPlugin
{
    internal class IxrarixModule : __n32b56f3e7f592ea3b6995997.cdbe7d0a75434262b0456c8d335d4d5e
    {
        public IxrarixModule(b4225e3409ae41c7ba12ac4e5d04e341.__n8332676e2d05918fbfd66946 starter)
            : base(starter)
        { }

        /// <summary>
        /// Returns a constant, so the module name does not depend on any configuration.
        /// </summary>
        public override string GetModuleName()
        {
            return "IXRARIX";
        }

        /// <summary>
        /// Each type goes through the same generic call under a string equal to its class name,
        /// with a null second argument. Only UnixTimeToTimestamp and TimestampToUnixTime also go
        /// through cef.ovd under "lexem", with their type resolved from its TypeHandle by sp.fbq;
        /// the other five get the generic call alone.
        /// </summary>
        public override void RegisterClasses()
        {
            ServiceLocator.cee.ovb(d0a34f67d76b4fdeac9233d250f10ba1);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<UnixTimeToTimestamp>
                ("UnixTimeToTimestamp", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            ServiceLocator.cef.ovd("lexem", "UnixTimeToTimestamp", ServiceLocator.sp.fbq(
                typeof(UnixTimeToTimestamp).TypeHandle));
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<TimestampToUnixTime>
                ("TimestampToUnixTime", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            ServiceLocator.cef.ovd("lexem", "TimestampToUnixTime", ServiceLocator.sp.fbq(
                typeof(TimestampToUnixTime).TypeHandle));
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<LinkAttributeKey>
                ("LinkAttributeKey", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<SingleResult>
                ("SingleResult", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<QueueResult>
                ("QueueResult", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<PlanColumn>
                ("PlanColumn", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<PlanSection>
                ("PlanSection", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<PlanPosition>
                ("PlanPosition", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
            __n054bb7a01b7efb029efbaf22.c50bcb2bc2a64f66af0a1469812de112.
                __n28d22ea88438f8848abe18dd<PlanFactList>
                ("PlanFactList", (__na0588789784fd89abe9d3847.ca0cd5026ed14309a5f7cb3f3a3b866c)null);
        }

        public override void StartServices()
        {
            // The folder path combines the result of azy.lcq() with a fixed sub-name, and cem.ovs
            // receives it only when sc.e874377cc2f7458580fc3f2fa95d55ed returns false for that
            // path.
            string messageInFolder = ServiceLocator.e42eb59ea44840388151adb3701163e1.lcs(ServiceLocator.azy.lcq(), "GosznakMessageIn");
            if (!ServiceLocator.sc.e874377cc2f7458580fc3f2fa95d55ed(messageInFolder))
                ServiceLocator.cem.ovs(dw.f72911dd17184a4aae2006ecf49441c8.bc7e9c04209d498990fbf60b01452cae, messageInFolder);
            // yn.gcb and yn.gcc are called in this order, before the diagram server is passed to
            // cen.
            ServiceLocator.yn.gcb();
            ServiceLocator.yn.gcc();
            // nameof makes the name passed to the server's constructor follow the class name, so
            // renaming DiagramMonitoringServer changes that name.
            ServiceLocator.cen.a757b7b1844844f48f83d9e2543aedda(new DiagramMonitoringServer(nameof(DiagramMonitoringServer)));
        }

        /// <summary>
        /// No cleanup happens here, so nothing started in StartServices is stopped by this module.
        /// </summary>
        public override void Shutdown()
        { }

        public override void Finish()
        { }
    }
}
