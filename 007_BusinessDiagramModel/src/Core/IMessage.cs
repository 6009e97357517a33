/*
 * A message carries its own Guid and the MessageEvent kind it signals.
 */
using System;
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IMessage
    {
        Guid MessageID { get; }

        MessageEvent MessageEvent { get; }
    }
}
