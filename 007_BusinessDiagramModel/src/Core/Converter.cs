/*
 * Converts typed values to strings and back, for parameter values and path conditions. Both
 * directions check the type in the same order. A closed Dictionary<,> goes through JSON as a list
 * of string key/value pairs, with each key and value converted recursively. Other types that are
 * both IDictionary and IXmlSerializable go through their own XML inside a temporary wrapper
 * element. IConvertible types use plain text, and any other type is refused with false. A null
 * value always succeeds with a null result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class Converter : IConverter
    {
        /// <summary>
        /// Name of the wrapper element that is added around the XML of XML-serializable
        /// dictionaries and removed again after writing.
        /// </summary>
        const string _dictionary = "dictionary";




        /// <summary>
        /// Type that BaseProcessItemPath uses when converting its conditions.
        /// </summary>
        public abstract Type LexemType
        {
            get;
        }




        public virtual bool TryDeserialize(Type type, string value, out object result)
        {
            result = null;

            // Null stays null and counts as success, so an unset value round-trips.
            if (value == null)
                return true;

            // Only an exact Dictionary<,> matches here. A class derived from it has a different
            // generic definition, so it falls through to the next branch when it is
            // XML-serializable.
            if (type.IsGenericType
                && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // Узнаем параметры базового класса
                var arguments = type.GetGenericArguments();

                var keyType = arguments[0];
                var valueType = arguments[1];


                // Сначала десериализуем в List<KeyValueItem>, т.к.
                // это проще, чем сразу десериализовать в Dictionary.
                var list = JsonConvert.DeserializeObject<
                           List<KeyValueItem<string, string>>>(value);

                // Потом еще раз десериализуем каждый элемент списка в соответствии с типом его ключа и значения.
                result = Activator.CreateInstance(type);

                // Add is found by reflection because the dictionary is only known as an object
                // here. A duplicate key makes the call throw.
                var resultAdd = type.GetMethod("Add");

                foreach (var item in list)
                {
                    object rek;

                    // Each string is converted recursively by the key's type. For
                    // Dictionary<int,string>, the JSON [{"key":"1","value":"a"}] gives key 1 and
                    // value "a".
                    if (!TryDeserialize(keyType, item.Key, out rek))
                        throw new InvalidCastException($"Ошибка конвертирования ключа словаря {item.Key} в тип {keyType}");

                    object rev;

                    if (!TryDeserialize(valueType, item.Value, out rev))
                        throw new InvalidCastException($"Ошибка конвертирования значения словаря {item.Value} в тип {valueType}");


                    resultAdd.Invoke(result, new object[] { rek, rev });
                }

                return true;
            }

            else if (typeof(IDictionary).IsAssignableFrom(type)
                     && typeof(IXmlSerializable).IsAssignableFrom(type))
            {
                // Создаем экземпляр, в который нужно будет десериализовать.
                result = Activator.CreateInstance(type);


                // The stored text is only the dictionary's inner XML, so it is wrapped in a root
                // element, encoded with DefaultEncoding and read back from memory.
                using (var stream = new MemoryStream(MessageTools.DefaultEncoding.GetBytes($"<{_dictionary}>{value}</{_dictionary}>")))
                using (var reader = XmlReader.Create(stream))
                {
                    // Moves the reader onto the wrapper element before ReadXml takes over.
                    reader.Read();

                    ((IXmlSerializable)result).ReadXml(reader);
                }

                return true;
            }

            else if (typeof(IConvertible).IsAssignableFrom(type))
            {
                // For example, "42" with type int gives 42. Strings are IConvertible too and come
                // back unchanged.
                result = Convert.ChangeType(value, type);

                return true;
            }

            return false;
        }




        /// <summary>
        /// The base converter cannot resolve type names and always reports failure.
        /// ProcessItemParameter throws when this returns false.
        /// </summary>
        public virtual bool TryDeserializeType(string type, out Type result)
        {
            result = null;

            return false;
        }




        public virtual bool TrySerialize(Type type, object value, out string result)
        {
            result = null;

            // Mirrors TryDeserialize: a null value serializes to null and counts as success.
            if (value == null)
                return true;

            if (type.IsGenericType
                && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // Узнаем параметры базового класса
                var arguments = type.GetGenericArguments();

                var keyType = arguments[0];
                var valType = arguments[1];


                // Сначала преобразовываем каждый элемент к строке в зависимости от типа параметра базового класса.
                // Нельзя сразу же перевести в List<KeyValueItem>, т.к. элемент мог иметь значение null.
                var dic = (IDictionary)value;

                var list = new List<KeyValueItem<string, string>>();

                var keyList = new List<string>();
                var valList = new List<string>();

                // The Keys and Values of a Dictionary<,> enumerate in matching order, which is
                // what lets the two lists be paired by index below.
                foreach (var item in dic.Keys)
                {
                    string key;

                    if (!TrySerialize(keyType, item, out key))
                        throw new InvalidCastException($"Ошибка конвертирования ключа словаря {item} в тип {typeof(string)}");

                    keyList.Add(key);
                }

                foreach (var item in dic.Values)
                {
                    string val;

                    if (!TrySerialize(valType, item, out val))
                        throw new InvalidCastException($"Ошибка конвертирования значения словаря {item} в тип {typeof(string)}");

                    valList.Add(val);
                }

                // Потом переводим результат в List<KeyValueItem> и 
                // из полученного списка сериализуем его в Json.
                for (int i = 0; i < keyList.Count; i++)
                    list.Add(new KeyValueItem<string, string>(keyList[i], valList[i]));


                // For example, a Dictionary<int,string> holding 1 → "a" becomes
                // [{"key":"1","value":"a"}].
                result = JsonConvert.SerializeObject(list);

                return true;
            }

            else if (typeof(IDictionary).IsAssignableFrom(type)
                     && typeof(IXmlSerializable).IsAssignableFrom(type))
            {
                using (var stringWriter = new StringWriter())
                {
                    using (var writer = XmlWriter.Create(stringWriter))
                    {
                        // Gives WriteXml a root element to write into.
                        writer.WriteStartElement(_dictionary);

                        ((IXmlSerializable)value).WriteXml(writer);

                        writer.WriteEndElement();
                    }

                    var document = new XmlDocument();

                    // Reparsing and taking InnerXml leaves only what WriteXml produced inside the
                    // wrapper, which is the form TryDeserialize wraps again.
                    document.LoadXml(stringWriter.ToString());

                    result = document.DocumentElement.InnerXml;
                }

                return true;
            }

            else if(typeof(IConvertible).IsAssignableFrom(type))
            {
                // Uses ToString, so int 42 becomes "42".
                result = value.ToString();

                return true;
            }

            return false;
        }




        /// <summary>
        /// Like TryDeserializeType, this always fails in the base converter, and
        /// ProcessItemParameter.SerializeProperties then throws.
        /// </summary>
        public virtual bool TrySerializeType(Type type, out string result)
        {
            result = null;

            return false;
        }
    }
}
