/*
 * Lists the message kinds. BaseMessage writes the member name rather than its number, so names
 * must stay stable while order may change.
 */
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum MessageType
    {
        Execute,
        Start,
        Continue,
        Finish,
        Reset,
        ProcessEnter,
        ProcessExit,
        FileMetadata,
        BaseProcessItem,
        BaseProcessItemParameter,
        BaseProcessItemPath,
        DiagramScheme
    }
}
