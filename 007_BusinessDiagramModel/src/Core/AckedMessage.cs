using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    /// <summary>
    /// Подтвержденное сообщение, которое не является запросом или ответом
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class AckedMessage : BaseMessage
    {
        /// <param name="messageEvent"></param>
        public AckedMessage(MessageEvent messageEvent) :
            base(messageEvent)
        {
        }


        /// <summary>
        /// Для десеринизации, не удалять
        /// </summary>
        public AckedMessage()
        {
        }


    }
}
