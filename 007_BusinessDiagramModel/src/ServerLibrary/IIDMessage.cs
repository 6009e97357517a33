/*
 * Adds an ID to a message; BaseMessage treats Guid.Empty as no ID.
 */
using System;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IIDMessage : IMessage
    {
        Guid ID { get; }
    }
}
