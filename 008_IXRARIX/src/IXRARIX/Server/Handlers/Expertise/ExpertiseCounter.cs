using System.Threading;

namespace IXRARIX.Server.Handlers.Expertise
{
	/// <summary>
	/// Вспомогательный класс для отображения количества обработанных случаев в главном процессе проведения мэк
	/// </summary>
	class ExpertiseCounter
	{
		private RaldaVia.Common.Process process;
		private int allCount;

		public ExpertiseCounter(RaldaVia.Common.Process p, int count)
		{
			this.process = p;
			this.allCount = count;
		}

		private volatile int current = 0;

		public void Complit()
		{
			// Read of current below may already include increments from other threads, so the
			// reported count can jump.
			Interlocked.Increment(ref current);
			// Maps progress onto 20..100, since 0..20 is the preparation phase. Example: 5 of 10
			// done gives 5*80/10 = 40, reported as 60. allCount must not be zero.
			int status = current * (100 - 20) / allCount;//20-100. 20 выделено под подготовительную часть
			process.SetProcesStatus(status + 20, string.Format("Экспертиза. Проверено {0} из {1}", current, allCount));
		}
	}
}
