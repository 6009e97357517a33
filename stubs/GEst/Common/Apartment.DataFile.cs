// Stands in for the framework's database behind the shared store (Apartment.Root): the server app keeps the store in
// the data file its appSettings `DataFile` names (a path against the program's folder), read once the entity types are
// registered and written when a process that saved or deleted objects commits (not while another run's saves may yet be
// undone: the last to commit or fail writes it). A process without the setting (the
// client, the tests' own server) keeps the store in memory only. The file lists the objects as
// <Object Entity="..."> with one element per field holding a value; a reference holds the other object's key and entity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;

namespace GEst.Common
{
	public partial class Apartment
	{
		private static readonly object fileSync = new object();
		private static bool rootChanged;
		// rows of entities no plug-in of this start registers: written back as they were read
		private static List<XElement> unknownRows = new List<XElement>();

		public static string DataFile { get; set; } = string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["DataFile"])
			? null : RaldaVia.Tools.PathTools.MakeGlobalPath(System.Configuration.ConfigurationManager.AppSettings["DataFile"]);

		/// <summary>A save or delete changed the store: the data file is written when its process commits.</summary>
		internal static void RootChanged()
		{
			rootChanged = true;
		}

		// outermost runs whose changes to the store are neither kept nor undone yet (ServerProcessor): the file waits for them
		private static int pendingRuns;

		internal static void RunPending(bool pending)
		{
			lock (fileSync)
				pendingRuns += pending ? 1 : -1;
		}

		/// <summary>Fills the store from the data file (when there is one).</summary>
		public static void ReadDataFile()
		{
			if (DataFile == null || !System.IO.File.Exists(DataFile))
				return;
			var rows = new List<KeyValuePair<XElement, BaseObject>>();
			unknownRows = new List<XElement>();
			XElement store = XDocument.Load(DataFile).Root;
			// an entity no plug-in registers takes its index (the key of its ENTITIES, which rows hold) when first met:
			// the file's entities are met in one order, so that the order of its rows does not change the indexes
			foreach (string entity in store.Descendants().Select(e => (string)e.Attribute("Entity")).Distinct().OrderBy(e => e, StringComparer.Ordinal))
				ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity);
			foreach (XElement row in store.Elements("Object"))
			{
				IObjectDescription od = ObjectDescriptionHelper.CurrentSet.GetObjectDescription((string)row.Attribute("Entity"));
				string key = od?.PrimaryKey == null ? null : (string)row.Element(od.PrimaryKey.Name);
				if (key == null)
					unknownRows.Add(row);
				else
				{
					BaseObject bo = Prototype(od.Name).CreateObject(od, root, ObjectField.ConvertTo(key, od.PrimaryKey.Type));
					bo.RunLoad();
					root.Add(bo);
					rows.Add(new KeyValuePair<XElement, BaseObject>(row, bo));
				}
			}
			// the fields once every object is there, so that references find the objects read
			foreach (var row in rows)
				foreach (XElement value in row.Key.Elements())
				{
					IAttributeDescription ad = row.Value.Description.Attributes[value.Name.LocalName];
					if (ad == null || ad.IsChild)
						continue;
					ObjectField field = row.Value.Fields[ad.Name];
					if (ad is IParentAttributeDescription parent)
					{
						// setting the parent puts the object into the parent's child list
						field.Value = root.GetInstance((string)value.Attribute("Entity") ?? parent.RelatedObjectDescription.Name, value.Value);
						field.IsModified = false;
					}
					else
						field.LoadValue((ad as IValueAttributeDescription)?.Type == typeof(byte[]) ? Convert.FromBase64String(value.Value) : value.Value);
				}
		}

		/// <summary>Writes the store into the data file if a save or delete changed it and no run's changes are pending.</summary>
		internal static void WriteDataFile()
		{
			if (DataFile == null)
				return;
			lock (fileSync)
			{
				if (!rootChanged || pendingRuns > 0)
					return;
				rootChanged = false;
				List<BaseObject> all;
				lock (root.sync)
					all = root.objects.Values.SelectMany(d => d.Values).ToList();
				var store = new XElement("Store", unknownRows);
				foreach (BaseObject bo in all.OrderBy(o => o.DataName, StringComparer.Ordinal).ThenBy(o => o.PrimaryKeyAsString, StringComparer.Ordinal))
				{
					var row = new XElement("Object", new XAttribute("Entity", bo.DataName));
					foreach (ObjectField field in bo.Fields)
					{
						object v = field is ChildList || !field.IsAssigned ? null : field.RawValue;
						if (v is BaseObject other && other.PrimaryKey != null)
							row.Add(new XElement(field.Name, new XAttribute("Entity", other.DataName), other.PrimaryKeyAsString));
						else if (v is byte[] bytes)
							row.Add(new XElement(field.Name, Convert.ToBase64String(bytes)));
						else if (v is IFormattable formattable)
							row.Add(new XElement(field.Name, formattable.ToString(v is DateTime ? "o" : v is double ? "R" : null, CultureInfo.InvariantCulture)));
						else if (v is string || v is bool)
							row.Add(new XElement(field.Name, v));
					}
					store.Add(row);
				}
				new XDocument(store).Save(DataFile + ".tmp");
				if (System.IO.File.Exists(DataFile))
					System.IO.File.Delete(DataFile);
				System.IO.File.Move(DataFile + ".tmp", DataFile);
			}
		}
	}
}
