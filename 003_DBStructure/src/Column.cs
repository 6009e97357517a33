/*
 * Describes one table column whose typed settings (type, nullability, length, precision, scale,
 * comment, identity, default value) are all stored as strings in AttributsDictionary, so the
 * properties, XML reading and XML writing share one store. A column is built directly, from an
 * attribute description plus an update kind, or from a Column XML element. GetXmlNode writes the
 * typed values as attributes and then copies the remaining dictionary entries, so unknown
 * attributes read by AddCustomAttributsFromXmlNode survive a round trip. A column marked for
 * dropping writes only its name and those extra entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GEst.Description;
using RaldaVia.Expressions.Enums;

namespace DBStructure
{
	/// <summary>
	/// Summary description for Column.
	/// </summary>
	public class Column:DBObject
	
	{
		/// <summary>
		/// Backing store for every typed property below and for unrecognised XML attributes; keys
		/// are attribute names and values are their raw strings.
		/// </summary>
		public Dictionary<string,string> AttributsDictionary;
		public const string TagatIndex="Index";
				public const string TagatIsNullable="IsNullable";
				public const string TagatLength="Length";
		public const string TagatPrecision="Precision";
		public const string TagatScale="Scale";
		public const string TagatType="Type";
		public const string TagatIdentity="Identity";
		public const string TagColumn="Column";
		public const string TagComment="Comment";
		public int Myfield;
		/// <summary>
		/// Set only by the DropAttribute path of the description-based constructor; it makes
		/// GetXmlNode omit all type details.
		/// </summary>
		private bool isForDrop=false;
		public CharacterSet? CharacterSet;
		/// <summary>
		/// When true, GetXmlNode adds CheckExisting="1"; set only for drop, add and alter updates.
		/// </summary>
		private bool checkExisting;

		/// <summary>
		/// Written as a nested element by GetXmlNode; CreateFromXmlNode keeps the last
		/// DefaultConstraint child it finds.
		/// </summary>
		public DefaultConstraint DefaultConstraint=null;
		public Column()
		{
			AttributsDictionary = new Dictionary<string,string>();
		}

		public Column(string columnName, string columnType, bool isNullable, string comment = null, bool isIdentity = false)
		{
			AttributsDictionary = new Dictionary<string, string>();
			this.Name = columnName;
			this.ColumnType = columnType;
			this.IsNullable = isNullable;
			this.Comment = comment;
			this.IsIdentity = isIdentity;
		}

		/// <summary>
		/// Fills the column according to the update kind: a drop needs only the name, table
		/// creation needs the full type, and adding or altering also sets a default for required
		/// columns. Any other update kind leaves only the name set.
		/// </summary>
		public Column(IAttributeDescription iad, AttributeUpdType updType, string comment = null, bool checkExisting = false)
		{
			AttributsDictionary = new Dictionary<string, string>();

			this.Name = iad.MappingInfo.Name;

			if (updType == AttributeUpdType.DropAttribute)
			{
				this.isForDrop = true;
				this.checkExisting = checkExisting;
				return;
			}

			if(updType == AttributeUpdType.CreateTable)
			{
				string columnType;
				bool isIdentity;
				this.GetColumnTypeAndIsIdentity(iad, out columnType, out isIdentity);

				this.ColumnType = columnType;
				this.IsNullable = !iad.IsRequired;
				this.Comment = comment;
				this.IsIdentity = isIdentity;
				this.CharacterSet = iad.MappingInfo.CharacterSet;
				return;
			}

			if(updType == AttributeUpdType.AddAttribute || updType == AttributeUpdType.AlterAttribute)
			{
				string columnType;
				bool isIdentity;
				this.GetColumnTypeAndIsIdentity(iad, out columnType, out isIdentity);

				this.ColumnType = columnType;
				this.IsNullable = !iad.IsRequired;
				this.Comment = comment;
				this.IsIdentity = isIdentity;
				this.CharacterSet = iad.MappingInfo.CharacterSet;

				this.checkExisting = checkExisting;
				// Required columns get a DefaultValue chosen from the resolved type; for example a
				// required date column gets "19000101" and a required int gets "0". Parent
				// references and unlisted types get an empty string.
				if(iad.IsRequired)
				{
					if (iad.IsParent)
						this.DefaultValue = string.Empty;
					else
					{
						// The match is case-sensitive on the metadata type name, so "Date" falls
						// to the default branch and receives an empty string.
						switch (columnType)
						{
							case "date":
							case "datetime":
								this.DefaultValue = "19000101";
								break;
							case "int":
							case "bigint":
							case "byte":
							case "decimal":
							case "float":
							case "money":
							case "bool":
							case "boolean":
								this.DefaultValue = "0";
								break;
							case "binary":
							case "char":
							case "text":
							case "varchar":
							case "string":
							case "variant":
							case "guid":
							case "GUID":
								this.DefaultValue = string.Empty;
								break;
							default:
								this.DefaultValue = string.Empty;
								break;
						}
					}
				} 
			}
		}

		/// <summary>
		/// Resolves the stored type: a choice attribute is always a non-identity int, a parent
		/// attribute takes the type and identity flag of the related object's primary key, and any
		/// other attribute is read as a value attribute.
		/// </summary>
		private void GetColumnTypeAndIsIdentity(IAttributeDescription iad, out string columnType, out bool isIdentity)
		{
			if(iad.IsChoice)
			{
				columnType = "int";
				isIdentity = false;
				return;
			}

			IValueAttributeDescription valueAttr = null;
			if (iad.IsParent)
				valueAttr = ((IParentAttributeDescription)iad).RelatedObjectDescription.PrimaryKey;
			else
				valueAttr = iad as IValueAttributeDescription;

			columnType = valueAttr.MetadataType;
			isIdentity = valueAttr.IsIdentity;
		}

		/// <summary>
		/// Copies each attribute of the element into the dictionary except the listed names.
		/// Because the typed properties read the same dictionary, a copied attribute whose name
		/// matches a property key, such as DefaultValue or IsNullable, sets that property.
		/// </summary>
		public void AddCustomAttributsFromXmlNode(XmlNode columnNode)
		{
			XmlAttributeCollection coll = columnNode.Attributes;

			foreach(XmlAttribute attr in coll)
			{
				if (attr.Name == DBObject.NameStr)
					continue;
				if (attr.Name == Column.TagatIndex)
					continue;
				if (attr.Name == Column.TagatType)
					continue;
				if (attr.Name == "ColumnType")
					continue;
				if (attr.Name == "isNullable")
					continue;
				if (attr.Name == TagatLength)
					continue;
				if (attr.Name == TagatPrecision)
					continue;
				if (attr.Name == TagatScale)
					continue;
				if (attr.Name == DBObject.DescriptionStr)
					continue;
				if (attr.Name == Column.TagComment)
					continue;
				if (attr.Name == DBObject.RequiredStr)
					continue;
				if (attr.Name == Column.TagatIdentity)
					continue;							
				
				// Indexer assignment replaces any value CreateFromXmlNode already stored under the
				// same key.
				this.AttributsDictionary[attr.Name] = attr.Value;
			}
		}

		/// <summary>
		/// Builds a column from a Column element: typed attributes first, then the nested default
		/// constraint, then the remaining attributes; returns null for a null or differently named
		/// node.
		/// </summary>
		public static Column CreateFromXmlNode(XmlNode columnNode)
		{

			if (columnNode==null || columnNode.Name!=TagColumn) return null;

			Column col=new Column();
			col.Name=DBObject.GetNodeAttributeValue(columnNode,DBObject.NameStr);
			col.ColumnType =DBObject.GetNodeAttributeValue(columnNode,TagatType);
			col.Length         = DBObject.GetNodeAttributeValue(columnNode,TagatLength);
			col.Precision      = DBObject.GetNodeAttributeValue(columnNode,TagatPrecision);
			col.Scale          = DBObject.GetNodeAttributeValue(columnNode,TagatScale);
			string nullable=DBObject.GetNodeAttributeValue(columnNode,TagatIsNullable);
			if (nullable !=null && nullable.Length>0)
			{
				// IsNullable and Identity are stored as integers in the XML: "1" means true, any
				// other number false, and a non-numeric value makes int.Parse throw.
				col.IsNullable = int.Parse(nullable)==1;
			}
			nullable=DBObject.GetNodeAttributeValue(columnNode,TagatIdentity);
			if (nullable !=null && nullable.Length>0)
			{
				col.IsIdentity = int.Parse(nullable)==1;
			}
			// An empty Comment attribute leaves Comment unset rather than storing an empty string.
			nullable=DBObject.GetNodeAttributeValue(columnNode,TagComment);
			if (nullable !=null && nullable.Length>0)
			{
				col.Comment=nullable;
			}

			XmlNodeList defaultNodes=columnNode.SelectNodes("DefaultConstraint");
			foreach( XmlNode defaultNode in defaultNodes)
			{
				col.DefaultConstraint = DBStructure.DefaultConstraint.CreateFromXmlNode(defaultNode);
			}
			col.AddCustomAttributsFromXmlNode(columnNode);
			return col;
		}

		public override string GetTypeName()
		{
			return Column.TagColumn;
		}

		public override XmlNode GetXmlNode(XmlDocument doc)
		{
			XmlNode node = doc.CreateElement(Column.TagColumn);
			// Square brackets are removed from the name, so "[Order Date]" is written as "Order
			// Date".
			AppendXmlAttribute(node, DBObject.NameStr, this.Name.Replace("[","").Replace("]",""));

			if (!this.isForDrop)
			{
				AppendXmlAttribute(node, Column.TagatType,ColumnType);
				if (Length!=null)    AppendXmlAttribute(node, TagatLength,Length);
				if (Precision!=null) AppendXmlAttribute(node, TagatPrecision,Precision);
				if (Scale!=null)     AppendXmlAttribute(node, TagatScale,Scale);
				// Nullability is always written as 1 or 0, while Identity is written only when
				// true; a null Comment is skipped by AppendXmlAttribute.
				AppendXmlAttribute(node, TagatIsNullable,IsNullable?1:0);
				if (IsIdentity)      AppendXmlAttribute(node, TagatIdentity,1);

				AppendXmlAttribute(node, Column.TagComment,Comment);
				if (this.DefaultConstraint!=null)
					node.AppendChild(this.DefaultConstraint.GetXmlNode(doc));

				// CharacterSet is written as the enum member name when the nullable field has a
				// value.
				if(this.CharacterSet.HasValue)
					AppendXmlAttribute(node, "CharacterSet", this.CharacterSet.ToString());
			}
			
			// Emits the remaining dictionary entries as extra attributes, skipping keys already
			// handled above; this pass also runs for a column marked for dropping.
			foreach(KeyValuePair<string,string> kv in this.AttributsDictionary)
			{
				if (kv.Key == DBObject.NameStr)
					continue;
				if (kv.Key == Column.TagatIndex)
					continue;
				if (kv.Key == Column.TagatType)
					continue;
				if (kv.Key == "ColumnType")
					continue;
				if (kv.Key == "isNullable")
					continue;
				if (kv.Key == TagatLength)
					continue;
				if (kv.Key == TagatPrecision)
					continue;
				if (kv.Key == TagatScale)
					continue;
				if (kv.Key == DBObject.DescriptionStr)
					continue;
				if (kv.Key == Column.TagComment)
					continue;
				if (kv.Key == DBObject.RequiredStr)
					continue;
				if (kv.Key == Column.TagatIdentity)
					continue;							
				
				AppendXmlAttribute(node, kv.Key, kv.Value);
			}

			if (this.checkExisting)
				AppendXmlAttribute(node, "CheckExisting", 1);
			return node;
		}

		public bool IsEqualToByName(string name)
		{
			// Case-insensitive name match in which null and empty names count as equal.
			return DBSHelper.IsEqualsStrings(this.Name,name);
		}

		public override bool IsObjectEquals(DBObject obj)
		{
			// Compares name (case-sensitively), type, nullability and identity; length, precision,
			// scale, comment and defaults do not affect equality. The cast throws if obj is not a
			// Column.
			Column col = (Column)obj;
			return this.Name == col.Name && this.ColumnType == col.ColumnType
				&& this.IsNullable == col.IsNullable && this.IsIdentity == col.IsIdentity;
		}

		/// <summary>
		/// Stored under the key "ColumnType", while the XML attribute is "Type"; CreateFromXmlNode
		/// maps one to the other.
		/// </summary>
		public string ColumnType
		{
			get
			{
				if (this.AttributsDictionary.ContainsKey("ColumnType"))
					return this.AttributsDictionary["ColumnType"];

				return null;
			}
			set { this.AttributsDictionary["ColumnType"] = value; }
		}

		public bool IsNullable
		{
			get
            {
                // A missing key means false; the setter stores "1" or "0" so the parse succeeds,
                // but a non-numeric value copied from XML would throw here.
                if (this.AttributsDictionary.ContainsKey(TagatIsNullable))
                    return int.Parse(this.AttributsDictionary[TagatIsNullable]) == 1;

                return false;
            }
			set{this.AttributsDictionary[TagatIsNullable]= value?1.ToString():0.ToString();}
		}

		public string Length
		{
			get
			{
				if (this.AttributsDictionary.ContainsKey(TagatLength))
					return this.AttributsDictionary[TagatLength];

				return null;
			}
            set { this.AttributsDictionary[TagatLength] = value; }
		}

		public string Precision
		{
			get
			{
				if (this.AttributsDictionary.ContainsKey(TagatPrecision))
					return this.AttributsDictionary[TagatPrecision];

				return null;
			}
            set { this.AttributsDictionary[TagatPrecision] = value; }
		}

		public string Scale
		{
			get
			{
				if (this.AttributsDictionary.ContainsKey(TagatScale))
					return this.AttributsDictionary[TagatScale];

				return null;
			}
            set { this.AttributsDictionary[TagatScale] = value; }
		}

		public string Comment
		{
			get
			{
				if (this.AttributsDictionary.ContainsKey(TagComment))
					return this.AttributsDictionary[TagComment];

				return null;
			}
			set{this.AttributsDictionary[TagComment]=value;}
		}

		public bool IsIdentity
		{
			get
			{
				// Same storage rule as IsNullable: absent means false and the setter writes "1" or
				// "0".
				if (this.AttributsDictionary.ContainsKey(TagatIdentity))
					return int.Parse(this.AttributsDictionary[TagatIdentity]) == 1;

				return false;
			}
			set { this.AttributsDictionary[TagatIdentity] = value ? 1.ToString() : 0.ToString(); }
		}

		/// <summary>
		/// Set by the add/alter constructor path for required columns; GetXmlNode writes it through
		/// the dictionary pass as a DefaultValue attribute.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				if (this.AttributsDictionary.ContainsKey("DefaultValue"))
					return this.AttributsDictionary["DefaultValue"];

				return null;
			}
			set { this.AttributsDictionary["DefaultValue"] = value; }
		}
	}
}
