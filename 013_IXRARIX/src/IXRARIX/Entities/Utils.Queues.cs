using GEst.Expression;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Очередь RabbitMQ, заданная для записи импорта (ImportRecordName); null - такой нет.
		/// </summary>
		public static RABBIT_QUEUE GetQueueByImportRecord(string importRecordName)
		{
			return GetRabbitQueue(new Criterion(INTEGRATION_QUEUE.siaImportRecordName, new ConstOperand(importRecordName)));
		}

		/// <summary>
		/// Очередь RabbitMQ для взаимодействия с МО (IsUsingForLPU, одна на организацию); null - такой нет.
		/// </summary>
		public static RABBIT_QUEUE GetUsingForLPUQueue()
		{
			return GetRabbitQueue(new Criterion(RABBIT_QUEUE.siaIsUsingForLPU, new ConstOperand(true)));
		}

		private static RABBIT_QUEUE GetRabbitQueue(ICondition condition)
		{
			foreach (RABBIT_QUEUE queue in new Query(RABBIT_QUEUE._Entity, condition).Run())
				return queue;
			return null;
		}
	}
}
