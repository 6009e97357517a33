using System;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Загрузка остановлена с готовым результатом (обычно протоколом ФЛК), который возвращается вызвавшему вместо ошибки.
	/// </summary>
	[Serializable]
	public class QueueResultException : Exception
	{
		public QueueResultException(QueueResult result, Exception innerException, string message)
			: base(message, innerException)
		{
			Result = result;
		}

		public QueueResult Result { get; private set; }
	}
}
