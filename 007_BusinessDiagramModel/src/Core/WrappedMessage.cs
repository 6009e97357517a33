using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    /// <summary>
    /// Оболочка для пустого сообщения
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class WrappedMessage : BaseMessage
    {
        /// <param name="messageEvent"></param>
        public WrappedMessage(MessageEvent messageEvent) :
            base(messageEvent)
        {
        }


        /// <summary>
        /// Для десеринизации, не удалять
        /// </summary>
        public WrappedMessage()
        {
        }
    }
}
