// Stand-in for the framework's XmlHRSerializer: the XML form in which expressions are kept in text fields
// (Lexem.Xml and PathsCollection.Xml write it, ReadString and LexemProcessor.ParseXml read it back). It is this
// stand-in's own plain form, not the framework's: an object is an element named by its type (a schema's own types
// by the name and namespace RegisterType gives them, other types outside GEst.Expression by their full name), its
// fields are attributes (plain values) or child elements (an object, a value of any type, a list's items); a value
// of any type is an element named by its type (String, Int32, Decimal, DateTime, ...; Array, Null). E.g. SL_ID = '7':
//   <Criterion Operator="Eq" Not="False"><Left><Path OwnerQueryLevel="0"><steps><StepString Name="SL_ID" /></steps></Path></Left>
//   <Right><ConstOperand><Value><String>7</String></Value></ConstOperand></Right></Criterion>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace GEst.Expression
{
	public static partial class XmlHRSerializer
	{
		public static ILexem ReadString(string text)
		{
			return (ILexem)Read(XElement.Parse(text));
		}

		/// <summary>The XML form of an expression (or of a paths collection).</summary>
		public static string WriteString(object value)
		{
			var text = new System.Text.StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
				Write(writer, value);
			return text.ToString();
		}

		private static void Write(XmlWriter writer, object value)
		{
			Type type = value?.GetType();
			if (value == null || IsPlain(type))
				writer.WriteElementString(value == null ? "Null" : XmlConvert.EncodeLocalName(type.IsEnum ? type.FullName : type.Name), Format(value));
			else if (IsList(type))
			{
				writer.WriteStartElement("Array");
				foreach (object item in (IEnumerable)value)
					Write(writer, item);
				writer.WriteEndElement();
			}
			else
			{
				if (!type.IsSerializable)
					throw new NotSupportedException(type.Name + " не записывается в XML");
				KeyValuePair<(string ns, string name), Type> registered;
				lock (registeredTypes)
					registered = registeredTypes.FirstOrDefault(r => r.Value == type);
				writer.WriteStartElement(XmlConvert.EncodeLocalName(registered.Value != null ? registered.Key.name
					: type.Namespace == typeof(Lexem).Namespace && type.Assembly == typeof(Lexem).Assembly ? type.Name : type.FullName), registered.Key.ns ?? "");
				var fields = Fields(type).Select(f => new { f.field, f.name, value = f.field.GetValue(value) }).Where(f => f.value != null).ToList();
				foreach (var field in fields.Where(f => IsPlain(f.value.GetType()) && f.value.GetType() == Plain(f.field.FieldType)))
					writer.WriteAttributeString(field.name, Format(field.value));
				foreach (var field in fields.Where(f => !IsPlain(f.value.GetType()) || f.value.GetType() != Plain(f.field.FieldType)))
				{
					writer.WriteStartElement(field.name);
					if (IsList(field.field.FieldType))
						foreach (object item in (IEnumerable)field.value)
							Write(writer, item);
					else
						Write(writer, field.value);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		private static object Read(XElement element)
		{
			string name = XmlConvert.DecodeName(element.Name.LocalName);
			if (name == "Null")
				return null;
			if (name == "Array")
				return element.Elements().Select(Read).ToArray();
			Type type;
			lock (registeredTypes)
				registeredTypes.TryGetValue((element.Name.NamespaceName, name), out type);
			type = type ?? typeof(Lexem).Assembly.GetType(typeof(Lexem).Namespace + "." + name) ?? Type.GetType("System." + name)
				?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
			type = type == typeof(PathsCollection) ? typeof(PathsLexem) : type;
			if (type == null)
				throw new FormatException("Неизвестный элемент выражения: " + name);
			if (IsPlain(type))
				return Parse(element.Value, type);
			object value = FormatterServices.GetUninitializedObject(type);
			foreach ((FieldInfo field, string fieldName) in Fields(type))
			{
				XAttribute attribute = element.Attribute(fieldName);
				XElement child = element.Element(fieldName);
				if (attribute != null)
					field.SetValue(value, Parse(attribute.Value, Plain(field.FieldType)));
				else if (child != null && IsList(field.FieldType))
					field.SetValue(value, MakeList(field.FieldType, child.Elements().Select(Read).ToList()));
				else if (child != null)
					field.SetValue(value, Read(child.Elements().Single()));
			}
			return value;
		}

		/// <summary>The fields a binary copy keeps, this type's and its base types', by name (a property's for its hidden
		/// field; a base type's field named as one before it is named with its type too).</summary>
		private static IEnumerable<(FieldInfo field, string name)> Fields(Type type)
		{
			var names = new HashSet<string>();
			for (; type != null && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized)
					{
						string name = XmlConvert.EncodeLocalName(Regex.Replace(field.Name, "^<(.+)>k__BackingField$", "$1"));
						yield return (field, names.Add(name) ? name : type.Name + "." + name);
					}
		}

		private static bool IsPlain(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
		}

		private static Type Plain(Type type)
		{
			return Nullable.GetUnderlyingType(type) ?? type;
		}

		private static bool IsList(Type type)
		{
			return type.IsArray || type.IsGenericType && type.Namespace == typeof(List<>).Namespace;
		}

		private static string Format(object value)
		{
			return value is DateTime date ? date.ToString("o") : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static object Parse(string text, Type type)
		{
			if (type.IsEnum)
				return Enum.Parse(type, text);
			if (type == typeof(Guid))
				return new Guid(text);
			if (type == typeof(DateTime))
				return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private static object MakeList(Type type, List<object> items)
		{
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
					array.SetValue(items[i], i);
				return array;
			}
			object list = Activator.CreateInstance(type);
			MethodInfo add = type.GetMethod("Add");
			foreach (object item in items)
				add.Invoke(list, new[] { item });
			return list;
		}
	}
}
