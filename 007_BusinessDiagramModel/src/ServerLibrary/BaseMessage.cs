/*
 * Supplies the shared header and ID helpers for the message classes here. The typed constructor
 * assigns a fresh MessageID. The parameterless one leaves MessageID and MessageType at their
 * defaults until Unpack reads them. Subclasses call the base Pack or Unpack first and then handle
 * their own fields in matching order, so the header always comes before the body.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class BaseMessage : IMessage
    {
        public abstract string MessageAlias { get; }
        public Guid MessageID { get; protected set; }
        public MessageType MessageType { get; protected set; }

        public BaseMessage(MessageType messageType)
        {
            MessageID = Guid.NewGuid();
            this.MessageType = messageType;
        }

        public BaseMessage()
        {
        }

        /// <summary>
        /// The ID part is included only for an IIDMessage whose ID is not Guid.Empty.
        /// </summary>
        public override string ToString()
        {
            if (TryGetID(out Guid id))
                return $"{MessageAlias}({nameof(MessageType)}={MessageType}, {nameof(IIDMessage.ID)}={id}, {nameof(MessageID)}={MessageID})";

            return $"{MessageAlias}({nameof(MessageType)}={MessageType}, {nameof(MessageID)}={MessageID})";
        }

        /// <summary>
        /// MessageType is written as its enum member name, not its number, so renaming a member
        /// stops older data from parsing, while reordering members does not.
        /// </summary>
        public virtual void Pack(BinaryWriter writer)
        {
            writer.Write(MessageID.ToString());
            writer.Write(MessageType.ToString());
        }

        public virtual void Unpack(BinaryReader reader)
        {
            MessageID = Guid.Parse(reader.ReadString());
            MessageType = (MessageType)Enum.Parse(typeof(MessageType), reader.ReadString());
        }

        /// <summary>
        /// Guid.Empty counts as no ID, so an AckedMessage built with a null ID returns false here.
        /// </summary>
        public bool TryGetID(out Guid id)
        {
            if (this is IIDMessage idMessage && idMessage.ID != Guid.Empty)
            {
                id = idMessage.ID;
                return true;
            }

            id = Guid.Empty;
            return false;
        }

        public bool HasID()
        {
            return this is IIDMessage idMessage && idMessage.ID != Guid.Empty;
        }
    }
}
