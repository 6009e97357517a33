/*
 * Processes FRZL_MESSAGE items on the worker pool from HolderBaseObjectThreadPool. That base Run
 * skips an item whose primary key is already running and logs anything thrown here. For each
 * message, the FRZL_Processes process runs; when its output is a CommonRequestType, the request
 * goes through a FrzlChannelFactory with an auth header. The reply is passed to FRZL_RespProcess
 * together with FrzlMessage.GetTheSame(). The channel factory is created on first use, kept across
 * messages, and disposed when the pool stops.
 */
using GEst;
using GEst.Common;

using IXRARIX.Entities;
using IXRARIX.Server.Holders.Frzl;
using IXRARIX.Server.Threading;

using System;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;

using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Holders
{
    class FrzlMessageThreadPool : HolderBaseObjectThreadPool<Guid, FRZL_MESSAGE>
    {
        private FrzlChannelFactory _channelFactory;

        private readonly int _accessExpirationMinutes;
        private readonly int _refreshTokenExpirationSeconds;
        /// <summary>
        /// No primary keys are passed, so the key set starts empty; the level count given to the
        /// base is 1.
        /// </summary>
        public FrzlMessageThreadPool(int initPoolSize, int accessExpirationMinutes, int refreshTokenExpirationSeconds) : base(initPoolSize, nameof(FrzlMessageThreadPool), null, 1) 
        {
            _accessExpirationMinutes = accessExpirationMinutes;
            _refreshTokenExpirationSeconds = refreshTokenExpirationSeconds;
        }

        protected override void ThreadRun(FRZL_MESSAGE FrzlMessage)
        {
            var proc = new Process("FRZL_Processes", FrzlMessage);
            var po = proc.Run();
            // Any other output, including null, ends the work for this message without a remote
            // call.
            if (po[proc] is FRZL.FrzlService.CommonRequestType commonRequestType)
            {
                var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                var access = FrzlAutorizationHander.GetFrzlAccessToken(_accessExpirationMinutes, _refreshTokenExpirationSeconds);
                // A factory that is missing, closing, closed or faulted is disposed and replaced,
                // so one failed call does not leave later messages on a dead channel.
                if (_channelFactory is null || _channelFactory.State == CommunicationState.Closed || _channelFactory.State == CommunicationState.Closing || _channelFactory.State == CommunicationState.Faulted)
                {
                    _channelFactory?.Dispose();
                    _channelFactory = new FrzlChannelFactory();
                }
                // When no address is configured, the client keeps the endpoint it was created
                // with.
                if (!companySettings.FrzlAddress.IsNull)
                {
                    _channelFactory.Client.Endpoint.Address = new EndpointAddress(companySettings.FrzlAddress.Value);
                }
                var client = _channelFactory.Client;
                using (var scope = new OperationContextScope(client.InnerChannel))
                {
                    var httpRequestProperty = new System.ServiceModel.Channels.HttpRequestMessageProperty();
                    OperationContext.Current.OutgoingMessageProperties[System.ServiceModel.Channels.HttpRequestMessageProperty.Name] = httpRequestProperty;
                    // A non-empty access token is sent as a Bearer authorization; otherwise the
                    // token from company settings goes in the X-Auth-Token header.
                    if (!string.IsNullOrEmpty(access))
                    {
                        httpRequestProperty.Headers["Authorization"] = "Bearer " + access;
                    }
                    else
                    {
                        httpRequestProperty.Headers["X-Auth-Token"] = companySettings.FrzlToken.Value;
                    }
                    // Only these two request types are sent; any other CommonRequestType produces
                    // no call and no response processing.
                    if (commonRequestType is FRZL.FrzlService.getPersonDataHistoryRequest hr)
                    {
                        Processes.FRZL_RespProcess.Run(FrzlMessage.GetTheSame(), client.getPersonDataHistory(hr));
                    }
                    else if (commonRequestType is FRZL.FrzlService.getInsuranceStatusRequest sr)
                    {
                        Processes.FRZL_RespProcess.Run(FrzlMessage.GetTheSame(), client.getInsuranceStatus(sr));
                    }
                }
            }
        }
        public override void Stop()
        {
            base.Stop();
            _channelFactory?.Dispose();
            _channelFactory = null;
        }
        /// <summary>
        /// The factory is disposed only when the base stop finishes within the timeout; otherwise
        /// it is kept, because workers may still be using it.
        /// </summary>
        public override bool TryStop(TimeSpan timeout)
        {
            if (base.TryStop(timeout))
            {
                _channelFactory?.Dispose();
                _channelFactory = null;
                return true;
            }
            return false;
        }
    }
}
