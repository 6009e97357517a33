using RaldaVia.Common;

namespace IXRARIX.Communication
{
    /// <summary>
    /// Сервис обмена сообщениями: запрос выполняется на сервере как процесс с именем запроса,
    /// XML запроса - объект процесса, XML ответа - результат процесса.
    /// </summary>
    public class MsgService : IMsgService
    {
        public MsgResponse Call(MsgRequest request)
        {
            var process = new Process(request.Name, request.XML);
            var processOutput = process.Run();
            return new MsgResponse { ResultName = request.Name, XML = processOutput[process] as string };
        }
    }
}
