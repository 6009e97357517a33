using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace IXRARIX.Server.Services
{
    /// <summary>
    /// Клиент сервиса поиска страховой принадлежности (УИР) по адресам ServiceLinks: запрос по документу
    /// (UIRRequest) или по номеру полиса (UIRRequest2), ответ каждого сервиса - UIRResponse.
    /// </summary>
    [ServiceContract]
    public interface IGetInsuranceFacilitiesService
    {
        [OperationContract]
        List<UIRResponse> GetResult(UIRRequest request, UIRRequest2 request2, List<string> serviceLinks);
    }

    public class GetInsuranceFacilitiesServiceClient : ClientBase<IGetInsuranceFacilitiesService>, IGetInsuranceFacilitiesService
    {
        public GetInsuranceFacilitiesServiceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public List<UIRResponse> GetResult(UIRRequest request, UIRRequest2 request2, List<string> serviceLinks)
        {
            return Channel.GetResult(request, request2, serviceLinks);
        }
    }

    public class UIRRequest
    {
        public UIRRequestFullName fullName { get; set; }
        public UIRRequestBirth birth { get; set; }
        public UIRRequestDocument[] document { get; set; }
        public DateTime insDate { get; set; }
    }

    public class UIRRequestFullName
    {
        public string familyName { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
    }

    public class UIRRequestBirth
    {
        public DateTime birthDate { get; set; }
        public string birthPlace { get; set; }
    }

    public class UIRRequestDocument
    {
        public string docIdent { get; set; }
    }

    public class UIRRequest2
    {
        public UIRRequest2FullName fullName { get; set; }
        public UIRRequest2Birth birth { get; set; }
        public string policyNumber { get; set; }
        public DateTime insDate { get; set; }
    }

    public class UIRRequest2FullName : UIRRequestFullName
    {
    }

    public class UIRRequest2Birth : UIRRequestBirth
    {
    }

    public enum UIRResponseAck
    {
        AA,
        AE,
        AR
    }

    public class UIRResponse
    {
        public UIRResponseAck ack { get; set; }
        public UIRQueryResponse uIRQueryResponse { get; set; }
        public UIRResponseErr[] err { get; set; }
    }

    public class UIRQueryResponse
    {
        public UIRPerson person { get; set; }
        public UIRInsurance insurance { get; set; }
    }

    public class UIRPerson
    {
        public string mainENP { get; set; }
        public string regionalENP { get; set; }
    }

    public class UIRInsurance
    {
        public string medInsCompanyId { get; set; }
        public string insRegion { get; set; }
        public DateTime? startDate { get; set; }
        public string insType { get; set; }
        public string insId { get; set; }
    }

    public class UIRResponseErr
    {
        public string errText { get; set; }
    }
}
