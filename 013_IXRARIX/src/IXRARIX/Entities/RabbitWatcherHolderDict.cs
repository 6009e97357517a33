/*
 * Wraps a string-to-int dictionary and writes it in a small binary format: a presence flag, then
 * the count, then each key and value. Reading reverses that format.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    public partial class RabbitWatcherHolderDict : ServiceBase
    {
        private Dictionary<string, int> _value;

        public Dictionary<string, int> Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public RabbitWatcherHolderDict(Dictionary<string, int> value)
        {
            _value = value;
        }

        public string ClassName
        {
            get { return "RabbitWatcherHolderDict"; }
        }

        /// <summary>
        /// A null dictionary is written as a single false, so it reads back as null rather than as
        /// an empty dictionary. An empty dictionary writes true followed by a count of 0.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            if (_value == null)
            {
                writer.Write(false);
                return;
            }

            writer.Write(true);
            writer.Write(_value.Count);

            foreach (var value in _value)
            {
                writer.Write(value.Key);
                writer.Write(value.Value);
            }
        }

        /// <summary>
        /// If the flag is false, nothing more is read and _value stays null.
        /// </summary>
        public RabbitWatcherHolderDict(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                int count = reader.ReadInt32();

                // The dictionary is presized to the stored count. Add throws if the stream holds
                // the same key twice, which Serialize cannot produce because it writes dictionary
                // keys.
                _value = new Dictionary<string, int>(count);
                for (int i = 0; i < count; i++)
                    Value.Add(reader.ReadString(), reader.ReadInt32());
            }
        }
    }
}
