/*
 * Queued FRZL_MESSAGE packages are handled on a keyed worker pool, and each one is run through the
 * FRZL_Processes step, which builds a request object. When that object is a
 * getPersonDataHistoryRequest, it is sent over a WCF channel to the configured FRZL service with
 * an auth-token header. The reply is then stored back on the package. Errors go to the base pool's
 * OnError.
 */
using FRZL.FrzlService;
using BackgroundProcessing;
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using IXRARIX.Server;
using IXRARIX.Server.ProcessXpo;
using IXRARIX.Server.Rabbit;
using OpenPop.Pop3.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using Process = RaldaVia.Common.Process;

namespace FrzlMessages
{
    internal class FrzlMessagePool : KeyedWorkerPool<Guid, FRZL_MESSAGE>
    {
        public FrzlMessagePool(int initPoolSize, ConcurrentDictionary<string, byte> primaryKeys) : base(initPoolSize, "FrzlMessageThreadPool", null, 1)
        {
        }


        
        protected override void ProcessMessage(FRZL_MESSAGE package)
        {
            var p = new Process("FRZL_Processes", package);

            // If the step result is not a CommonRequestType, there is nothing to send, and the
            // package finishes without a service call.
            var ob = Processing.AddStep(p) as CommonRequestType;

            if (ob != null)
            {
                // Only the first company settings entry is read, and an empty token throws before
                // any channel is created.
                var schetSettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                if (string.IsNullOrEmpty(schetSettings.FrzlToken))
                    throw new ClientInformationException("FrzlToken не заполнен! Отправка пакетов в ФРЗЛ не возможна!");
                ChannelFactory<TFOMS_PortType3> myChannelFactory = new ChannelFactory<TFOMS_PortType3>("TFOMS_Port3");
                try
                {
                // The endpoint comes from the "TFOMS_Port3" configuration unless FrzlUrl is set,
                // in which case FrzlUrl replaces its address.
                if (!String.IsNullOrEmpty(schetSettings.FrzlUrl))
                    myChannelFactory.Endpoint.Address = new EndpointAddress(schetSettings.FrzlUrl);
                TFOMS_PortType3 client = myChannelFactory.CreateChannel();
                // The scope makes the HTTP header set below apply to calls made through this
                // channel while the scope is open.
                using (OperationContextScope scope = new OperationContextScope((IClientChannel)client))
                {
                    HttpRequestMessageProperty clientMessageProperty = new HttpRequestMessageProperty();
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = clientMessageProperty;
                    clientMessageProperty.Headers.Add("X-Auth-Token", schetSettings.FrzlToken);
                    if (ob is getPersonDataHistoryRequest)
                    {
                        EntityConverter.Convert<FRZL_MESSAGE>(package, null).SetResponse(client.getPersonDataHistory(new getPersonDataHistoryRequest1((getPersonDataHistoryRequest)ob)));
                    }
                }
                }
                finally
                {
                    // Abort runs whether the call succeeded or threw, and it closes the factory at
                    // once instead of closing it gracefully.
                    myChannelFactory.Abort();
                }
            }
        }

        protected override void OnError(FRZL_MESSAGE package, Exception innerException)
        {
            base.OnError(package, innerException);
        }
    }
}
