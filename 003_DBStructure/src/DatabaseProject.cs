/*
 * Holds the databases that make up a schema project and moves them between XML and objects:
 * ReadXml parses a Databases document into Database objects, and GetXml or WriteXml rebuild that
 * document. The remaining methods search or aggregate across all databases, collecting the names
 * of functions, procedures, tables, types and views or finding a table or database by name.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace DBStructure
{
	/// <summary>
	/// Summary description for DatabaseProject.
	/// </summary>
	public class DatabaseProject
	{
		public ArrayList Databases = new ArrayList();
		public const string TagDatabases="Databases";
		/// <summary>
		/// Like the other GetAll methods, returns null both when there are no databases and when
		/// nothing is collected, never an empty list; null or empty names are left out.
		/// </summary>
		public ArrayList GetAllFunctionNames()
		{
			if (Databases.Count==0)
				return null;
			ArrayList result = new ArrayList();
			foreach(Database db in this.Databases)
			{
				foreach(Function f in db.Functions)
				{
					if (f.Name!=null && f.Name.Length>0)
						result.Add(f.Name);
				}
			}
			if (result.Count==0)
				return null;
			else
				return result;
		}

		public ArrayList GetAllStoredProcedureNames()
		{
			if (Databases.Count==0)
				return null;
			ArrayList result = new ArrayList();
			foreach(Database db in this.Databases)
			{
				foreach(StoredProcedure sp in db.StoredProcedures)
				{
					if (sp.Name!=null && sp.Name.Length>0)
						result.Add(sp.Name);
				}
			}
			if (result.Count==0)
				return null;
			else
				return result;
		}

		public ArrayList GetAllTableNames()
		{
			if (Databases.Count==0)
				return null;
			ArrayList result = new ArrayList();
			foreach(Database db in this.Databases)
			{
				// Table names come from dictionary keys, so no empty-name filter is applied, and a
				// name shared by two databases appears twice.
				foreach(string t in db.Tables.Keys)
				{
					result.Add(t);
				}
			}
			if (result.Count==0)
				return null;
			else
				return result;
		}

		public Dictionary<string, Table> GetAllTables()
		{
			if (Databases.Count==0)
				return null;
			Dictionary<string, Table> result = new Dictionary<string, Table>();
			foreach(Database db in this.Databases)
			{
				foreach(KeyValuePair<string,Table> kv in db.Tables)
				{
					// A table name present in several databases maps to the table from the last
					// database in the list.
					result[kv.Key]=kv.Value;
				}
			}
			if (result.Count==0)
				return null;
			else
				return result;
		}

		public ArrayList GetAllTypeNames()
		{
			if (Databases.Count==0)
				return null;
			ArrayList result = new ArrayList();
			foreach(Database db in this.Databases)
			{
				foreach(DBType t in db.Types)
				{
					if (t.Name!=null && t.Name.Length>0)
						result.Add(t.Name);
				}
			}
			if (result.Count==0)
				return null;
			else
				return result;
		}

		public ArrayList GetAllViewNames()
		{
			if (Databases.Count==0)
				return null;
			ArrayList result = new ArrayList();
			foreach(Database db in this.Databases)
			{
				foreach(View v in db.Views)
				{
					if (v.Name!=null && v.Name.Length>0)
						result.Add(v.Name);
				}
			}
			if (result.Count==0)
				return null;
			else
				return result;
		}

		/// <summary>
		/// Returns the first database whose name matches case-insensitively, regardless of server.
		/// </summary>
		public Database GetDatabase(string name)
		{
			if(string.IsNullOrEmpty(name))
				return null;

			foreach(Database d in this.Databases)
			{
				if (d.IsEqualTo(name))
                    return d;              
			}
			return null;
		}

		/// <summary>
		/// Both name and server must be non-empty; otherwise returns null without searching.
		/// </summary>
		public Database GetDatabase(string name, string server)
		{
			if(string.IsNullOrEmpty(name))
				return null;

			if(string.IsNullOrEmpty(server))
				return null;


			foreach(Database d in this.Databases)
			{
				if(d.IsEqualTo(name, server))
                    return d;               
			}
			return null;
		}

		/// <summary>
		/// Searches databases in list order and returns the first table with that exact name.
		/// </summary>
		public Table GetTable(string name)
		{
			if(string.IsNullOrEmpty(name))
				return null;
			foreach(Database d in this.Databases)
			{
				Table t = d.GetTable(name);
				if (t !=null)
					return t;
			}
			return null;
		}

		/// <summary>
		/// Produces an XML declaration with utf-8 encoding and a Databases root holding one element
		/// per database.
		/// </summary>
		public XmlDocument GetXml()
		{
			XmlDocument xml = new XmlDocument();
			//Объявление
			xml.AppendChild(xml.CreateXmlDeclaration("1.0","utf-8",null));

			//Заполнение описания документа
			//Корневой элемент
			System.Xml.XmlNode xmlNode_Databases;
			xmlNode_Databases=xml.AppendChild(xml.CreateElement(DatabaseProject.TagDatabases));
			
			foreach (Database db in Databases)
			{
				xmlNode_Databases.AppendChild(db.GetXmlNode(xml));
			}

			return xml;
		}

		
		
		public static DatabaseProject ReadXml(string xmlFile)
		{
			XmlTextReader xmlReader=null;
			DatabaseProject dbp;
			try
			{
				xmlReader=new XmlTextReader(xmlFile);
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched.
				xmlReader.XmlResolver = null;
				dbp = DatabaseProject.ReadXml(xmlReader);
			}
			finally
			{
				xmlReader.Close();
			}
			return dbp;


		}

		/// <summary>
		/// Loads the whole document, then turns each Database element directly under the root into
		/// a Database; the root element's own name is not checked.
		/// </summary>
		public static DatabaseProject ReadXml(XmlReader reader)
		{

			DatabaseProject databaseProject = new DatabaseProject();

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;

			xmlDoc.Load(reader);

			XmlNodeList dbNodeList = xmlDoc.DocumentElement.SelectNodes(Database.TagDatabase);

			foreach (XmlNode dbNode in dbNodeList)
			{
				Database db = Database.CreateFromXmlNode(dbNode);
				if (db!=null)
						databaseProject.Databases.Add(db);
			}
			return databaseProject;
		}

		public void WriteXml(XmlWriter writer)
		{
			// Builds the full document with GetXml before saving, so nothing reaches the writer if
			// serialisation throws.
			XmlDocument xmlDoc = this.GetXml();
			xmlDoc.Save(writer);
		}

	
	}


}
