// Stand-in for the framework's reference to a database object type (RaldaVia.Client.DatabaseObjectInfo):
// the entity name an open-form request is for.
using System;

namespace RaldaVia.Client
{
    [Serializable]
    public partial class DatabaseObjectInfo
    {
        readonly string entity;

        public DatabaseObjectInfo(string entity)
        {
            this.entity = entity;
        }

        /// <summary>The entity name, e.g. "WELTELIN.ADDROBJ".</summary>
        public object method()
        {
            return entity;
        }
    }
}
