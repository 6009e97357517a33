using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    /// <summary>
    /// A typed parameter of an item. SystemType and Value are carried as the strings
    /// SharedSystemType and SharedValue.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ProcessItemParameter : SerializableModel
    {
        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }


        [JsonProperty("description")]
        [XmlElement("description")]
        public string Description { get; set; }




        [JsonIgnore]
        [XmlIgnore]
        public Type SystemType { get; set; }


        string _sharedSystemType;

        [JsonProperty("type")]
        [XmlElement("type")]
        public string SharedSystemType
        {
            get => _sharedSystemType;

            // Whitespace is collapsed so that type names can be compared as text; for example,
            // "List< int >" becomes "List< int >" with each run of spaces cut to one.
            set => _sharedSystemType = value != null ? Regex.Replace(value, @"\s+", " ").Trim()
                                     : null;
        }




        [JsonIgnore]
        [XmlIgnore]
        public object Value { get; set; }


        [JsonProperty("value")]
        [XmlIgnore]
        public string SharedValue { get; set; }




        // Это добавлено для использования в качестве костыля при схлопывании PIP-а.
        // Не следует дергать извне.
        [JsonIgnore]
        [XmlElement("value")]
        public RawXml XmlSharedValue
        {
            get => new RawXml()
            {
                Xml = SharedValue
            };

            set => SharedValue = value.Xml;
        }




        [JsonProperty("mode")]
        [XmlElement("mode")]
        public string Mode { get; set; }


        [JsonProperty("entity")]
        [XmlElement("entity")]
        public string EntName { get; set; }


        public ProcessItemParameter()
        {
        }


        public ProcessItemParameter(ProcessItemParameter other) :
            this()
        {
            Name = other.Name;
            Description = other.Description;
            SystemType = other.SystemType;
            SharedSystemType = other.SharedSystemType;
            Value = other.Value;
            SharedValue = other.SharedValue;
            Mode = other.Mode;
            EntName = other.EntName;
        }




        public override void SerializeProperties()
        {
            base.SerializeProperties();

            // Must run before the type is written, so that a derived dictionary type is saved as
            // its generic base type.
            Actualize();

            string sharedSystemType;

            if (MessageTools.Converter.TrySerializeType(SystemType, out sharedSystemType))
                SharedSystemType = sharedSystemType;

            else
                throw new InvalidCastException($"'{nameof(SharedSystemType)}' не смог установить значение из '{nameof(SystemType)}' ({SystemType})");




            string sharedValue;

            if (MessageTools.Converter.TrySerialize(SystemType, Value, out sharedValue))
                SharedValue = sharedValue;

            else
                throw new InvalidCastException($"'{nameof(SharedValue)}' не смог установить значение из '{nameof(Value)}' ({Value})");
        }


        public override void DeserializeProperties()
        {
            base.DeserializeProperties();


            Type systemType;

            if (MessageTools.Converter.TryDeserializeType(SharedSystemType, out systemType))
                SystemType = systemType;

            else
                throw new InvalidCastException($"'{nameof(SystemType)}' не смог установить значение из '{nameof(SharedSystemType)}' ({SharedSystemType})");




            object value;

            // This runs after SystemType has been set, because the value is decoded by that type.
            // A null SystemType throws.
            if (MessageTools.Converter.TryDeserialize(SystemType, SharedValue, out value))
                Value = value;

            else
                throw new InvalidCastException($"'{nameof(Value)}' не смог установить значение из '{nameof(SharedValue)}' ({SharedValue})");


            // Сначала конвертер не десериализует тип в обобщенный 
            // (якобы чтобы не было проблем, когда IDictionary и IXmlSerializable разнесены по разным сущностям),
            // затем мы переприсваиваем это значение актуальным типом со всеми его параметрами.
            // Тут так же добавлено создание коллекции с сохранением обычного поведения.

            Actualize();
        }




        // Это вспомогательный метод для принудительной замены типа поля, когда это нужно.
        private void Actualize()
        {
            // Applies only to generic XML-serializable dictionaries that are not Dictionary<,>
            // itself. Their entries are moved into an instance of the base type.
            if (SystemType.IsGenericType
                && typeof(IDictionary).IsAssignableFrom(SystemType)
                && typeof(IXmlSerializable).IsAssignableFrom(SystemType)
                && typeof(Dictionary<,>) != SystemType.GetGenericTypeDefinition())
            {
                // Получаем текущий словарь поля.
                var dic = (IDictionary)Value;


                // Получаем тип обобщения из тех, что считаем правильными.
                SystemType = SystemType.BaseType;

                if (dic == null)
                    return;


                // Создаем экземпляр того типа, который еще не актуализировался
                // и поэтому не имеет нужных параметров (пока что).
                Value = Activator.CreateInstance(SystemType);


                // Получаем метод вставки в словарь
                var add = SystemType.GetMethod("Add");


                var keyList = new List<object>();
                var valList = new List<object>();

                foreach (var key in dic.Keys)
                {
                    keyList.Add(key);
                }

                foreach (var val in dic.Values)
                {
                    valList.Add(val);
                }


                // Вставляем все серилизующиеся элементы с ключами в создаваемый правильный словарь.
                for (int i = 0; i < keyList.Count; i++)
                    add.Invoke(Value, new object[] { keyList[i], valList[i] });
            }
        }


    }
}
