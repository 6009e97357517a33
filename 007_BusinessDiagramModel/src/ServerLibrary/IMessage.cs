/*
 * Common message contract that MessageTools packs and unpacks, combining header properties, ID
 * checks and binary serialization.
 */
using System;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IMessage : IBinarySerializable
    {
        Guid MessageID { get; }
        string MessageAlias { get; }
        MessageType MessageType { get; }

        bool TryGetID(out Guid id);
        bool HasID();
    }
}
