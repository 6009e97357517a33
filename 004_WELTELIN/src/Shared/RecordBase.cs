/*
 * A public subclass of DataRecordBase that adds only a parameterless constructor.
 */
using RaldaVia.Entities;

namespace Shared
{
    public class RecordBase: DataRecordBase
    {
        public RecordBase()
        {
        }
    }
}
