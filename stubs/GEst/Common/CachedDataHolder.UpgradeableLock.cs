// Stands in for the framework's CachedDataHolder, its upgradeable lock: a reader that may turn writer (the cookie
// of the upgrade hands the writer lock back on downgrade).
using System.Threading;

namespace GEst.Common
{
	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		public void EnterUpgradeableReadLock() { rwLock.EnterUpgradeableReadLock(); }

		public void ExitUpgradeableReadLock() { rwLock.ExitUpgradeableReadLock(); }

		public LockCookie UpgradeToWriterLock()
		{
			rwLock.EnterWriteLock();
			return default(LockCookie);
		}

		public void DowngradeFromWriterLock(ref LockCookie cookie)
		{
			rwLock.ExitWriteLock();
		}
	}
}
