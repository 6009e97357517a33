/*
 * Sends queued FRZL_MESSAGE packets to the FRZL web service through a worker pool with one queue
 * level. For each packet, DeletePacket turns it into a request through ProcessFactory and checks
 * that the company token is set. It keeps the shared ChannelFactory usable by rebuilding it when
 * faulted, closed or discarded after a socket error, and points it at the configured URL. It then
 * opens a channel, adds auth headers, makes the call and always closes or aborts the channel. The
 * factory field is shared by every worker thread of the pool.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using IXRARIX.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using System.ServiceModel;
using FRZL.FrzlService;
using RaldaVia.Entities;
using Pooling;

namespace FrzlMessaging
{
    partial class FrzlMessagePool : ThreadPoolBase<Guid, FRZL_MESSAGE>
    {
        public FrzlMessagePool(int initPoolSize, ConcurrentDictionary<string, byte> primaryKeys)
            : base(initPoolSize, "FrzlMessageThreadPool", null, 1)
        {
            // PublicationOnly lets racing threads each build a factory but publishes only one;
            // "TFOMS_Port6" is the endpoint configuration name the factory is read from.
            FFrzlClientFactoryContainer = new Lazy<ChannelFactory<FRZL.FrzlService.TFOMS_PortType6>>(() => new ChannelFactory<TFOMS_PortType6>("TFOMS_Port6"), LazyThreadSafetyMode.PublicationOnly);
        }

        protected override void DeletePacket(FRZL_MESSAGE packet)
        {
            Process process = new Process("FRZL_Processes", packet);
            var request = ProcessFactory.GetProcess(process) as CommonRequestType;

            // A packet that yields no CommonRequestType is dropped without any network call.
            if (request != null)
            {
                COMPANY_SETTINGS companySettings = CompanySettingsHolder.CurrentHolder.Values[0];

                if (string.IsNullOrEmpty(companySettings.FrzlToken))
                {
                    // Throws before any channel is opened, so the error goes to ProcessItem and
                    // OnItemError.
                    throw new ClientInformationException("FrzlToken не заполнен! Отправка пакетов в ФРЗЛ не возможна!", "Ошибка выполнения операции", df3374ac5b1542bd9312d7e97c34526b.ClientErrorKind.Error);
                }
                // A faulted ChannelFactory cannot open channels again, so it is aborted and
                // discarded to be rebuilt by the next check.
                if (FFrzlClientFactoryContainer != null && FFrzlClientFactoryContainer.Value.State == CommunicationState.Faulted)
                {
                    FFrzlClientFactoryContainer.Value.Abort();
                    FFrzlClientFactoryContainer = null;
                }
                if (FFrzlClientFactoryContainer == null || FFrzlClientFactoryContainer.Value == null ||
                    FFrzlClientFactoryContainer.Value.State == CommunicationState.Closed || FFrzlClientFactoryContainer.Value.State == CommunicationState.Closing)
                {
                    FFrzlClientFactoryContainer = new Lazy<ChannelFactory<TFOMS_PortType6>>(() => new ChannelFactory<TFOMS_PortType6>("TFOMS_Port6"), LazyThreadSafetyMode.PublicationOnly);
                }
                if (!string.IsNullOrEmpty(companySettings.FrzlURL))
                {
                    // The configured URL overrides the endpoint address from configuration on
                    // every packet; when it is empty the configured address stays.
                    FFrzlClientFactoryContainer.Value.Endpoint.Address = new EndpointAddress(companySettings.FrzlURL);
                }

                TFOMS_PortType6 tFOMS_PortType = null;
                try
                {
                    tFOMS_PortType = FFrzlClientFactoryContainer.Value.CreateChannel();
                    // The scope makes this channel's context current, so outgoing headers set
                    // inside it apply to the call made within the same block.
                    using (OperationContextScope contextScope = new OperationContextScope((IContextChannel)tFOMS_PortType))
                    {
                        System.ServiceModel.Channels.HttpRequestMessageProperty httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                        OutgoingMessageHeaders.SetHeaderInfo(OperationCodes.SendFrzlMessage, CurrentUserSettings.IdPartLpu, httpRequestProperty);
                        httpRequestProperty.Headers.Add("X-Auth-Token", companySettings.FrzlToken);
                        // Only person data history requests are actually sent; any other request
                        // type opens and closes a channel without a service call.
                        if (request is getPersonDataHistoryRequest)
                        {
                            OutgoingMessageHeaders.SetFrzlMessageInfo(
                                ResultModel.BonusEnumHelper.GetEnumValueShortName<FRZL_MESSAGE>(packet, null),
                                tFOMS_PortType.getPersonDataHistory(new getPersonDataHistoryRequest1((getPersonDataHistoryRequest)request)));
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException sockeExc)
                {
                    // Dropping the factory forces a fresh one for the next packet; the exception
                    // still reaches ProcessItem for error handling.
                    FFrzlClientFactoryContainer = null;
                    throw sockeExc;
                }
                finally
                {
                    // Runs on success and on failure; a faulted channel is aborted because closing
                    // it would throw.
                    IClientChannel clientChannel = tFOMS_PortType as IClientChannel;
                    if (clientChannel != null)
                    {
                        try
                        {
                            if (clientChannel.State == CommunicationState.Faulted)
                                clientChannel.Abort();
                            else
                                clientChannel.Close();
                        }
                        catch (Exception)
                        {
                            // Close itself can throw on a broken connection, so Abort is the
                            // fallback that still releases the channel.
                            clientChannel.Abort();
                        }
                    }
                }
            }
        }

        protected override void OnItemError(FRZL_MESSAGE packet, Exception ex)
        {
            base.OnItemError(packet, ex);
        }
    }
}
