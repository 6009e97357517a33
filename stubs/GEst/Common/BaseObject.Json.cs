// Stands in for the framework's JSON form of an entity object (GEst.Common.BaseObject.WriteAsJson, JsonHelper.ParseJson
// with a BaseObject.ObjectCreator): an object is a JSON object of its assigned value attributes (a Guid as its text, a
// date in round-trip form) and its entity (type_), all of them or those the paths name; read back into a new object of
// that entity when it derives from the creator's, else of the creator's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>Makes the objects a reader fills: of the description's entity, in the apartment (a new one when null).</summary>
		public class ObjectCreator
		{
			private readonly IObjectDescription description;
			private readonly Apartment apartment;
			private readonly bool isNew;

			public ObjectCreator(IObjectDescription description, Apartment apartment, bool isNew)
			{
				this.description = description;
				this.apartment = apartment;
				this.isNew = isNew;
			}

			public BaseObject Create(string entity = null)
			{
				bool derived = entity != null && ObjectDescriptionHelper.CurrentSet.IsRegistered(entity) && IsInheritedFrom(description.Name, entity);
				return (apartment ?? new Apartment()).GetInstance(derived ? entity : description.Name, isNew);
			}
		}

		public void WriteAsJson(TextWriter writer, bool indent, bool writeNulls, PathsCollection paths)
		{
			var names = paths == null ? null : new HashSet<string>(paths.Where(p => p.Count > 0).Select(p => p[0]).OfType<Step>().Select(s => s.Name));
			var values = new Dictionary<string, object> { [SSObjectTypeID.Name] = DataName };
			foreach (ObjectField field in Fields)
			{
				if (field.Description.IsLink || field is ChildList || !(field.IsAssigned || IsNew) || names != null && !names.Contains(field.Name))
					continue;
				object value = field.Value;
				if (value == null ? !writeNulls : !(value is string || value is Guid || value is DateTime || value.GetType().IsPrimitive || value is decimal))
					continue;
				values[field.Name] = value is Guid || value is DateTime ? ((IFormattable)value).ToString(value is Guid ? null : "o", CultureInfo.InvariantCulture) : value;
			}
			writer.Write(new JavaScriptSerializer().Serialize(values));
		}
	}

	public static partial class JsonHelper
	{
		public static object ParseJson(Stream stream, Encoding encoding, BaseObject.ObjectCreator creator)
		{
			string json;
			using (var reader = new StreamReader(stream, encoding))
				json = reader.ReadToEnd();
			var values = (Dictionary<string, object>)new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.DeserializeObject(json);
			object entity;
			values.TryGetValue(BaseObject.SSObjectTypeID.Name, out entity);
			var bo = creator.Create(entity as string);
			foreach (var pair in values)
				if (bo.Description.Attributes.Contains(pair.Key))
					bo.Fields[pair.Key].Value = pair.Value;
			return bo;
		}
	}
}
