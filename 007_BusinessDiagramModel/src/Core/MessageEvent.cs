/*
 * Event kinds a message can carry, exposed through IMessage.MessageEvent.
 */
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum MessageEvent
    {
        Execute,
        Start,
        Continue,
        Finish,
        Reset,
        ProcessEnter,
        ProcessExit
    }
}
