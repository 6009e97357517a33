/*
 * Value key for an intercepted import, naming a file within a queue; two keys are equal when both
 * the queue id and the path match, the path compared ordinally and case-sensitively.
 */
using System;

namespace IXRARIX.Server.Holders.SchetWatcherInterceptors
{
    public struct SchetInterceptorKey
    {
        #region Ctor

        public SchetInterceptorKey(Guid queueId, string fileName)
        {
            QueueId = queueId;
            FilePath = fileName;
        }
        #endregion

        #region API

        public readonly Guid QueueId;
        public readonly string FilePath;

        #endregion

        #region Overrides

        public override int GetHashCode()
        {
            // A null path contributes 0 to the hash.
            return QueueId.GetHashCode() ^ (FilePath?.GetHashCode() ?? 0);
        }

        public override bool Equals(object obj)
        {
            if (obj is SchetInterceptorKey key && Equals(QueueId, key.QueueId))
                return string.Equals(FilePath, key.FilePath);
            return false;
        }

        #endregion
    }
}
