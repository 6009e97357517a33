using System.IO;

namespace IXRARIX.Entities.Base
{
    /// <summary>
    /// A plan-fact piece passed between client and server: written by Serialize and read back by
    /// the class's BinaryReader constructor; EntityTypeName names the class.
    /// </summary>
    public interface IEntity
    {
        string EntityTypeName { get; }

        void Serialize(BinaryWriter writer);
    }
}
