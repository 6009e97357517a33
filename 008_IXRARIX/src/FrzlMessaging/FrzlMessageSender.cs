/*
 * Sends FRZL_MESSAGE items from a pooled runner to a SOAP service through a WCF channel factory
 * that is shared across calls. For each message, SendMessage runs the FRZL_Processes process to
 * build a request. When that returns a CommonRequestType, it reads the first company settings
 * entry and requires a token. It then makes sure the factory is usable, points it at a configured
 * address if one is set, and sends the request with an X-Auth-Token HTTP header. The factory is
 * rebuilt after it faults or closes, and after a socket error.
 */
using Eventive.Objects.Runtime.Business;
using FOMS.Extensions;
using FOMS.Extensions.Data;
using FRZL.FrzlService;
using IXRARIX.Entities;
using IES.Extensions;
using IES.FRZL.Extensions;
using System;
using System.Collections.Concurrent;
using System.ServiceModel;

namespace FrzlMessaging
{
    class FrzlMessageSender : Eventive.Common.Threading.PoolingRunner<Guid, FRZL_MESSAGE>
    {
        private Lazy<ChannelFactory<TFOMS_PortType3>> _ChannelFactory;

        public FrzlMessageSender(int initPoolSize, ConcurrentDictionary<string, Byte> primaryKeys) : base(initPoolSize, "FrzlMessageThreadPool", null, 1)
        {
            // With PublicationOnly, threads that reach the first access at the same time may each
            // build a factory, but only one of them is kept as the value.
            this._ChannelFactory = new Lazy<ChannelFactory<TFOMS_PortType3>>(() => new ChannelFactory<TFOMS_PortType3>("TFOMS_Port3"), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        protected override void SendMessage(FRZL_MESSAGE pt)
        {
            var process = new RaldaVia.Common.Process("FRZL_Processes", pt);
            var request = process.Execute(pt.MessageParameters) as CommonRequestType;
            if(request != null)
            {
                var holder = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.Instances();
                var settings = holder[0];            

                if (settings.FrzlToken.IsNullOrEmpty())
                    throw new RaldaVia.Exceptions.ClientInformationException(
                        $"FrzlToken не заполнен! Отправка пакетов в ФРЗЛ не возможна!",
                        "Ошибка выполнения операции",
                        ErrorKind.Error);

                // Reading Value here creates the factory if it does not exist yet; a faulted
                // factory is aborted and set to null so the next check replaces it.
                if (this._ChannelFactory != null && this._ChannelFactory.Value.State == CommunicationState.Faulted)
                {
                    this._ChannelFactory.Value.Abort();
                    this._ChannelFactory = null;
                }

                if (
                    this._ChannelFactory == null ||
                    this._ChannelFactory.Value == null ||
                    this._ChannelFactory.Value.State == CommunicationState.Closed ||
                    this._ChannelFactory.Value.State == CommunicationState.Closing
                    )
                {
                    this._ChannelFactory = new Lazy<ChannelFactory<TFOMS_PortType3>>(() => new ChannelFactory<TFOMS_PortType3>("TFOMS_Port3"), System.Threading.LazyThreadSafetyMode.PublicationOnly);
                }

                if (!settings.IfomsLink.IsNullOrEmpty())
                {
                    // A non-empty IfomsLink overrides the endpoint address from the TFOMS_Port3
                    // configuration on every send.
                    _ChannelFactory.Value.Endpoint.Address = new EndpointAddress(settings.IfomsLink.GetStringValue());
                }

                try
                {
                    var channel = this._ChannelFactory.Value.CreateChannel();
                    using (var scope = new System.ServiceModel.OperationContextScope((IContextChannel)channel))
                    {
                        var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                        // The header reaches the call because the property is attached to the
                        // outgoing message properties inside this OperationContextScope, which is
                        // opened on this channel.
                        OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                        httpRequestProperty.Headers.Add("X-Auth-Token",  settings.FrzlToken.GetStringValue());
                        // Only a getPersonDataHistoryRequest is sent; other request types return
                        // without a call. The response is logged against the message entity.
                        if (request is getPersonDataHistoryRequest getPDHistoryRequest)
                        {
                            FRZLHelper.FRZLLogger(EntityQueries.ForEntity<FRZL_MESSAGE>(pt, null), channel.sendRequest(new getPersonDataHistoryRequest1(getPDHistoryRequest)));
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    // Clearing the factory makes the next message build a new one.
                    this._ChannelFactory = null;
                    throw ex;
                }
            }
        }

        protected override void HandleError(FRZL_MESSAGE pt, Exception e)
        {
            base.HandleError(pt, e);
        }
    }
}
