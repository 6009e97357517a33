using System;
using System.ServiceModel;

namespace IXRARIX.Communication
{
    /// <summary>
    /// Контракт сервиса получения статуса счета в диаграмме: по идентификатору счета - стадия диаграммы,
    /// на которой стоит его объект процесса (null, если счет в диаграмму не попадал).
    /// </summary>
    [ServiceContract(Namespace = "IES.Communication")]
    public interface IDiagramStatusService
    {
        [OperationContract]
        Guid? GetStatus(Guid schetId);
    }
}
