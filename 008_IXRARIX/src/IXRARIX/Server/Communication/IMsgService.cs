using System.Runtime.Serialization;
using System.ServiceModel;

namespace IXRARIX.Communication
{
    /// <summary>
    /// Контракт сервиса обмена сообщениями: запрос по имени с телом XML, ответ с именем результата и XML.
    /// </summary>
    [ServiceContract(Namespace = "IES.Communication")]
    public interface IMsgService
    {
        [OperationContract]
        MsgResponse Call(MsgRequest request);
    }

    [DataContract]
    public class MsgRequest
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string XML { get; set; }
    }

    [DataContract]
    public class MsgResponse
    {
        [DataMember]
        public string ResultName { get; set; }

        [DataMember]
        public string XML { get; set; }
    }
}
