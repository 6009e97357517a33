using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Entities.Handlers
{
	/// <summary>
	/// Общий обработчик проверки процессов диаграммы: сервер (ValidateDiagramProcessesServerHandler) и клиент
	/// (ValidateDiagramProcessesClientHandler) регистрируются под его ключом и называют процессы, о которых им сообщают.
	/// </summary>
	public abstract class ValidateDiagramProcessesNotifyHandler : BaseHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "ValidateDiagramProcessesNotifyHandler");
	}
}
