/*
 * Exposes a Guid identity for any object implementing it.
 */
using System;
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IIdentified
    {
        Guid ID { get; }
    }
}
