/*
 * Holds QueueResult items as a SerializableList, built either from an existing list or read back
 * from a BinaryReader, and identified by a fixed TypeId string.
 */
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Entities
{
    using System;
    using RaldaVia.Common;

    [Serializable]
    public class QueueResultList : SerializableList<QueueResult>
    {
        public QueueResultList(List<QueueResult> statuses)
            : base(statuses)
        {
        }

        #region ISerializableList Members

        public override string TypeId
        {
            get { return "QueueResultesList"; }
        }

        #endregion
        public QueueResultList(BinaryReader reader)
            : base(reader)
        {
        }
    }
}
