// Stand-in for the framework's client process pipeline (GEst.Client.ClientModules.ClientModulesProcessor):
// a module's key for an entity matches the entity under either of its registered names (IES.X, IXRARIX.X).
using GEst.Common;

namespace GEst.Client.ClientModules
{
    public static partial class ClientModulesProcessor
    {
        /// <summary>True for no key entity, the same name, or another name registered for the same entity class.</summary>
        static bool SameEntity(string keyEntity, string entity)
        {
            if (keyEntity == null || keyEntity == entity)
                return true;
            var key = entity == null ? null : BaseObject.GetObjectDescription(keyEntity);
            var own = key == null ? null : BaseObject.GetObjectDescription(entity);
            return own != null && key.ObjectType == own.ObjectType;
        }
    }
}
