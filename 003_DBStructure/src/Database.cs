/*
 * Represents one database in the schema model, keeping types, schemas, views, stored procedures
 * and functions in lists and tables in a dictionary keyed by table name. CreateFromXmlNode fills
 * these collections from a Database element by passing each child element to the matching class's
 * factory, and GetXmlNode writes them back as grouped child elements, leaving out empty groups.
 * Table lookup and creation go through the dictionary, and the IsEqualTo overloads compare names
 * and servers case-insensitively.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using GEst.Description;
using RaldaVia.Expressions.Enums;

namespace DBStructure
{
	/// <summary>
	/// Summary description for Database.
	/// </summary>
	public class Database:DBObject
	
	{
		public string DatabaseType;
		public ArrayList Functions;
		public string Server;
		public ArrayList StoredProcedures;
		/// <summary>
		/// Keyed by Table.Name with the default string comparer, so keys are case-sensitive and
		/// tables are written in sorted order.
		/// </summary>
		public SortedDictionary<string,Table> Tables;
		public const string TagatServer="Server";
		public const string TagDatabase="Database";
		public const string TagFunctions="Functions";
		public const string TagStoredProcedures="StoredProcedures";
		public const string TagTables="Tables";
		public const string TagTypes="Types";
		public const string TagViews="Views";
		public const string TypeMSSQL2000="MSSQL2000";
		public const string TypeORACLE="ORACLE";
		public const string CharacterSetStr = "CharacterSet";
		public ArrayList Types;
		public ArrayList Views;
		public ArrayList Schemas;
		public CharacterSet CharacterSet;

		public Database()
		{
			Types = new ArrayList();
			Tables = new SortedDictionary<string,Table>();
			StoredProcedures = new ArrayList();
			Views = new ArrayList();
			Functions = new ArrayList();
			Schemas = new ArrayList();
		}
		public Database(string dbName)
		{
			Types = new ArrayList();
			Tables = new SortedDictionary<string,Table>();
			StoredProcedures = new ArrayList();
			Views = new ArrayList();
			Functions = new ArrayList();
			Schemas = new ArrayList();
			base.Name = dbName;
		}

		public Database(string dbName, string dbServer):this(dbName)
		{
			this.Server = dbServer;
		}

		public Database(string dbName, string dbServer, string dbType):this(dbName, dbServer)
		{
			this.DatabaseType = dbType;
		}


		/// <summary>
		/// Returns null for a null or differently named node; children for which a factory returns
		/// null are skipped.
		/// </summary>
		public static Database CreateFromXmlNode(XmlNode dbNode)
		{
			if (dbNode==null || dbNode.Name!=TagDatabase) return null;

			Database db = new Database();
			db.Name = DBObject.GetNodeAttributeValue(dbNode,DBObject.NameStr);
			db.Server = DBObject.GetNodeAttributeValue(dbNode,TagatServer);
			db.DatabaseType = DBObject.GetNodeAttributeValue(dbNode,DBObject.TypeStr);

			string xPath="Types/Type";
			foreach(XmlNode typeNode in dbNode.SelectNodes(xPath))
			{
				DBType t = DBType.CreateFromXmlNode(typeNode);
				if (t!=null)
					db.Types.Add(t);
			}

			xPath="StoredProcedures/StoredProcedure";
			foreach(XmlNode spNode in dbNode.SelectNodes(xPath))
			{
				StoredProcedure sp = StoredProcedure.CreateFromXmlNode(spNode);
				if (sp!=null)
					db.StoredProcedures.Add(sp);
			}
			xPath="Functions/Function";
			foreach(XmlNode spNode in dbNode.SelectNodes(xPath))
			{
				Function sp = Function.CreateFromXmlNode(spNode);
				if (sp!=null)
					db.Functions.Add(sp);
			}			
			xPath="Views/View";
			foreach(XmlNode viewNode in dbNode.SelectNodes(xPath))
			{
				View v = View.CreateFromXmlNode(viewNode);
				if (v!=null)
					db.Views.Add(v);
			}
			xPath="Tables/Table";
			foreach(XmlNode tableNode in dbNode.SelectNodes(xPath))
			{
				Table t = Table.CreateFromXmlNode(tableNode);
				if (t!=null)
					db.Tables.Add(t.Name, t);
			}
			xPath="Schemas/Schema";
			foreach(XmlNode schemaNode in dbNode.SelectNodes(xPath))
			{
				Schema s = Schema.CreateFromXmlNode(schemaNode);
				if (s!=null)
					db.Schemas.Add(s);
			}			

			return db;
		}

		/// <summary>
		/// Collects foreign keys in every table whose Table and TableColumn fields equal the given
		/// names exactly; the result is empty, not null, when nothing matches.
		/// </summary>
		public ArrayList GetReferencedFKs(string refTable, string refColumn)
		{
			ArrayList fks = new ArrayList();

			foreach(Table t in this.Tables.Values)
			{
				foreach(ForeignKey fk in t.ForeignKeys)
				{
					if (fk.Table == refTable && fk.TableColumn == refColumn)
						fks.Add(fk);
				}
			}
			return fks;
		}
		
		/// <summary>
		/// Returns null for a null or empty name or when no table has that exact key.
		/// </summary>
		public Table GetTable(string name)
		{
			if(string.IsNullOrEmpty(name))
				return null;

			if(this.Tables.TryGetValue(name, out Table t))
				return t;

			return null;
		}

		public Table GetTable(ITable table)
		{
			return this.GetTable(table.Name);
		}

		/// <summary>
		/// Looks up by table.Name; when absent, builds a Table from ShortName and Dbo and registers
		/// it through AddTable under the new table's own Name.
		/// </summary>
		public Table GetOrCreateTable(ITable table)
		{
			if(this.Tables.TryGetValue(table.Name, out Table t))
				return t;
			else 
			{
				t = new Table(table.ShortName, table.Dbo);
				this.AddTable(t);
			}
			return t;
		}

		/// <summary>
		/// Throws if a table with the same name is already present.
		/// </summary>
		public void AddTable(Table t)
		{
			this.Tables.Add(t.Name,t);
		}

		public override string GetTypeName()
		{
			return Database.TagDatabase;
		}

		/// <summary>
		/// Groups are written in the order Types, Schemas, Tables, Views, StoredProcedures,
		/// Functions, each only when non-empty.
		/// </summary>
		public override XmlNode GetXmlNode(XmlDocument doc)
		{
			XmlNode node = doc.CreateElement(Database.TagDatabase);
			AppendXmlAttribute(node, DBObject.NameStr, Name);
			AppendXmlAttribute(node, Database.TagatServer, Server);
			AppendXmlAttribute(node, DBObject.TypeStr, DatabaseType);
			// CharacterSet is written only when it is not the enum's zero value.
			if(CharacterSet != 0)
				AppendXmlAttribute(node, CharacterSetStr, CharacterSet.ToString());

			if (Types.Count>0)
			{
				XmlNode typesNode = AppendXmlElement(node,Database.TagTypes);
				foreach(DBType t in Types)
				{
					typesNode.AppendChild(t.GetXmlNode(doc));
				}
			}
			if (Schemas.Count>0)
			{
				XmlNode schemasNode = AppendXmlElement(node, "Schemas");
				foreach (Schema s in Schemas)
				{
					schemasNode.AppendChild(s.GetXmlNode(doc));
				}
			}
			if (Tables.Count>0)
			{
				XmlNode tablesNode = AppendXmlElement(node,Database.TagTables);
				foreach(Table t in Tables.Values)
				{
					tablesNode.AppendChild(t.GetXmlNode(doc));
				}
			}
			if (Views.Count>0)
			{
				XmlNode viewsNode = AppendXmlElement(node, Database.TagViews);
				foreach (View v in Views)
				{
					viewsNode.AppendChild(v.GetXmlNode(doc));
				}
			}
			if (StoredProcedures.Count>0)
			{
				XmlNode spNode = AppendXmlElement(node, Database.TagStoredProcedures);
				foreach (StoredProcedure sp in StoredProcedures)
				{
					spNode.AppendChild(sp.GetXmlNode(doc));
				}
			}
			if (Functions.Count>0)
			{
				XmlNode fNode = AppendXmlElement(node, Database.TagFunctions);
				foreach (Function f in Functions)
				{
					fNode.AppendChild(f.GetXmlNode(doc));
				}
			}
			return node;
			
		}

		/// <summary>
		/// Matches both name and server of the given database.
		/// </summary>
		public bool IsEqualTo(Database db)
		{
			return IsEqualTo(db.Name, db.Server);
		}

		/// <summary>
		/// Compares the name only, ignoring the server.
		/// </summary>
		public bool IsEqualTo(string name)
		{
			return DBSHelper.IsEqualsStrings(this.Name,name);
		}

		public bool IsEqualTo(string name, string server)
		{
			// Both arrays are ordered server then name; null and empty values count as equal.
			return DBSHelper.IsEqualsStringArrays(new string[]{this.Server,this.Name}, new string[]{server,name});
		}
	}
}
