using ProcessCore;

namespace DefaultProcesses
{
    /// <summary>
    /// Обработчик процесса по умолчанию
    /// </summary>
    internal sealed class DefaultProcess : ProcessHandlerBase
    {
    }
}
