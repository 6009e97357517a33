// Stand-in for the framework's RaldaVia.Entities.Components: ObjectId, the key (schema, type name) a
// client schema registers a holder or module under, and ObjectType, which runs a schema's entity
// registration on the running starter.
using System;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Entities.Components
{
    [Serializable]
    public partial class ObjectId : ComponentKey
    {
        public ObjectId(string schema, string name)
            : base(schema, name)
        {
        }
    }

    public static partial class ObjectType
    {
        /// <summary>Registers a schema's entity types with the running starter.</summary>
        public static void RegisterObjectTypes(Action<Starter> conductor)
        {
            conductor(Starter.CurrentStarter);
        }
    }
}
