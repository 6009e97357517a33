// Stands in for the FRZL (federal register of insured persons) SOAP service's client proxy (FRZL.FrzlService):
// the contract's two operations that FrzlMessageThreadPool calls, over WCF with the endpoint named in the
// server's config (<client><endpoint name="TFOMS_Port6" .../>); no fixed address.
using System.ServiceModel;

namespace FRZL.FrzlService
{
    [ServiceContract(Namespace = "http://frzl", ConfigurationName = "FRZL.FrzlService.TFOMS_PortType6")]
    public partial interface TFOMS_PortType6
    {
        [OperationContract(Action = "getPersonDataHistory")]
        getPersonDataResponse getPersonDataHistory(getPersonDataHistoryRequest request);

        [OperationContract(Action = "getInsuranceStatus")]
        getInsuranceStatusResponse getInsuranceStatus(getInsuranceStatusRequest request);
    }

    public partial class TFOMS_PortType6Client : ClientBase<TFOMS_PortType6>, TFOMS_PortType6
    {
        public TFOMS_PortType6Client(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public getPersonDataResponse getPersonDataHistory(getPersonDataHistoryRequest request)
        {
            return Channel.getPersonDataHistory(request);
        }

        public getInsuranceStatusResponse getInsuranceStatus(getInsuranceStatusRequest request)
        {
            return Channel.getInsuranceStatus(request);
        }
    }
}
