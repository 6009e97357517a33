/*
 * Sends FRZL_MESSAGE work items from a pool to the TFOMS_Port3 SOAP endpoint over WCF, after
 * turning each item into a request object through the FRZL_Processes process. The channel factory
 * sits in a Lazy field shared across calls. SendMessage rebuilds it when it is missing, faulted,
 * closing or closed, and after a socket error. Each call carries the company FrzlToken as an
 * X-Auth-Token HTTP header.
 */
namespace FrzlMessaging
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    using IXRARIX.Entities;
    
    using RaldaVia.Common;
    using RaldaVia.Exceptions;

    internal partial class FrzlMessagePool : mf<Guid, IXRARIX.Entities.FRZL_MESSAGE>
    {
        public FrzlMessagePool(int initPoolSize, System.Collections.Concurrent.ConcurrentDictionary<string, byte> primaryKeys)
            : base(initPoolSize, "FrzlMessageThreadPool", null, 1)
        {
            // With PublicationOnly, threads that read the value at the same time on first use may
            // each build a factory, but only one instance is kept.
            channelFactory = new System.Lazy<ChannelFactory<FRZL.FrzlService.TFOMS_PortType3>>(() => new ChannelFactory<FRZL.FrzlService.TFOMS_PortType3>("TFOMS_Port3"), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }
        protected override void SendMessage(IXRARIX.Entities.FRZL_MESSAGE workitem)
        {
            var p = new RaldaVia.Common.Process("FRZL_Processes", workitem);
            var requestObject = IXRARIX.Server.Common.ComBus.ExecuteProcessWithResult(p);
            // Only a CommonRequestType result leads to a send attempt.
            if (requestObject is FRZL.FrzlService.CommonRequestType reqObj)
            {
                // Settings come from the first company entry. A missing token stops the send with
                // a user-facing error before any channel is touched.
                var comps = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.CompanySettingsList[0];
                if (string.IsNullOrEmpty(comps.FrzlToken))
                {
                    throw new ClientInformationException("FrzlToken не заполнен! Отправка пакетов в ФРЗЛ не возможна!", "Ошибка выполнения операции", ErrorType.Error, null, null);
                }

                // A faulted factory cannot be reused, so it is aborted and cleared, which makes
                // the next check build a fresh one.
                if (channelFactory != null && channelFactory.Value.State == CommunicationState.Faulted)
                {
                    channelFactory.Value.Abort();
                    channelFactory = null;
                }

                if (channelFactory == null || channelFactory.Value == null || channelFactory.Value.State == CommunicationState.Closed || channelFactory.Value.State == CommunicationState.Closing)
                {
                    channelFactory = new System.Lazy<ChannelFactory<FRZL.FrzlService.TFOMS_PortType3>>(() => new ChannelFactory<FRZL.FrzlService.TFOMS_PortType3>("TFOMS_Port3"), System.Threading.LazyThreadSafetyMode.PublicationOnly);
                }
                // An empty connection string keeps the address from the TFOMS_Port3 endpoint
                // configuration.
                if (!string.IsNullOrEmpty(comps.FrzlConnectionString))
                    channelFactory.Value.Endpoint.Address = new System.ServiceModel.EndpointAddress(comps.FrzlConnectionString);
                try
                {
                    FRZL.FrzlService.TFOMS_PortType3 serviceHandler = channelFactory.Value.CreateChannel();

                    // The scope binds OperationContext.Current to this channel, so the header
                    // property set below applies to the call made inside it.
                    using (OperationContextScope contextScope = new OperationContextScope((IContextChannel)serviceHandler))
                    {
                        HttpRequestMessageProperty httpRequestProperty = new HttpRequestMessageProperty();
                        httpRequestProperty.Headers["X-Auth-Token"] = comps.FrzlToken;
                        OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = httpRequestProperty;

                        // The call runs through the work item's ISingleRequestExecution.Execute.
                        if (requestObject is FRZL.FrzlService.getPersonDataHistoryRequest)
                        {
                            ((ISingleRequestExecution)workitem).Execute(() => serviceHandler.getPersonDataHistory(new FRZL.FrzlService.getPersonDataHistoryRequest1((FRZL.FrzlService.getPersonDataHistoryRequest)requestObject)));
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException socketException)
                {
                    // Clearing the factory makes the next message build a new one, and the
                    // exception still reaches the caller.
                    channelFactory = null;
                    throw socketException;
                }
            }
        }

        protected override void HandleError(IXRARIX.Entities.FRZL_MESSAGE workitem, Exception ex)
        {
            base.HandleError(workitem, ex);
        }
    }
}
