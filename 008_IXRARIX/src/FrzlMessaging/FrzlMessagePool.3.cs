/*
 * Pool worker that sends FRZL_MESSAGE objects to an external SOAP service over WCF. SendMessage
 * runs the "FRZL_Processes" process to turn the message into a request. It then reads the token
 * and an optional address from the administrator company settings and opens a channel from the
 * "TFOMS_Port3" endpoint configuration. The token goes into an HTTP header, and
 * getPersonDataHistory requests are sent synchronously.
 */
using FRZL.FrzlService;
using IXRARIX.Entities;
using IXRARIX.Entities.Abstractions;
using IES.StaticExtensions;
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;
using RaldaVia.Common.Logging;
using RaldaVia.Common.TimedTask;
using RaldaVia.Exceptions;

namespace FrzlMessaging
{
    internal class FrzlMessagePool : ObjectPool<Guid, FRZL_MESSAGE>
    {
        public FrzlMessagePool(
            int initPoolSize,
            ConcurrentDictionary<String, Byte> primaryKeys)
            : base(initPoolSize,
                 "FrzlMessageThreadPool",//Name,
                  null,
                 1/*updateInterval*/)
        {
        }

        protected override void SendMessage(FRZL_MESSAGE o)
        {
        
            RaldaVia.Common.Process process = new RaldaVia.Common.Process("FRZL_Processes", o);
            // A null result, or one that is not a CommonRequestType, ends the method without
            // sending and without an error.
            var request = Manager.Process(process).GetCommandResult(process) as CommonRequestType;

            if (request != null)
            {

                var cs = CompanySettingsHolder.CurrentHolder.AdministratorCompanySettings()[0];
                
                if (String.IsNullOrEmpty(cs.FrzlToken()))
                {
                    // The throw comes before any channel is created, so without a token nothing is
                    // sent.
                    throw new ClientInformationException("FrzlToken не заполнен! Отправка пакетов в ФРЗЛ не возможна!", "Ошибка выполнения операции", RaldaVia.MessageLevel.Error);
                }
                //Инициализация сервиса
                ChannelFactory<TFOMS_PortType3> channel = new ChannelFactory<TFOMS_PortType3>("TFOMS_Port3");

                // The configured endpoint address is overridden only when the settings hold a
                // non-empty address.
                if (String.IsNullOrEmpty(cs.FrzlServiceAddress()) == false)
                {
                    channel.Endpoint.Address = new EndpointAddress(cs.FrzlServiceAddress());
                }

                var service = channel.CreateChannel();

                // The scope makes OperationContext.Current refer to this channel, so the header
                // added below applies only to calls made inside the using block.
                using (new OperationContextScope((IContextChannel)service))
                {
                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    var requestMessageProperty = requestMessage;
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessageProperty;
                    requestMessageProperty.Headers.Add("X-Auth-Token", cs.FrzlToken());
                    if (request is getPersonDataHistoryRequest)
                    {
                        //Сформированный запрос ставим в группу "Отправленные" 
                        o.FrzlMessageState.Initialize(FrzlMessageState.Sended, null);

                        //Запрос будет синхронный с ответом
                        service.getPersonDataHistory(new getPersonDataHistoryRequest1((getPersonDataHistoryRequest)request));
                    }
                }
            }
        }

        /// <summary>
        /// Adds nothing to the base error handling.
        /// </summary>
        protected override void HandleError(FRZL_MESSAGE o, Exception e)
        {
            base.HandleError(o, e);
        }
    }
}
