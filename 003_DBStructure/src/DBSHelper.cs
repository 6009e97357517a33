/*
 * Provides string comparison helpers and XML merging: ConcatenateXmls copies into a clone of one
 * project document the types, tables, procedures, functions and views that exist only in the
 * other, using CloneNode to rebuild nodes inside the target document.
 */
using System;
using System.Xml;

namespace DBStructure
{
	/// <summary>
	/// Summary description for DBSHelper.
	/// </summary>
	public static class DBSHelper
	{
		/// <summary>
		/// Rebuilds node and its subtree inside doc from name, attributes, children and text, with
		/// no namespace URI, so the result can be appended there.
		/// </summary>
		public static XmlNode CloneNode(XmlNode node, XmlDocument doc)
		{
			XmlNode newNode = doc.CreateNode(node.NodeType, node.Name, null);
			if (node.Attributes!=null)
			{
				foreach (XmlAttribute attr in node.Attributes)
				{
					XmlAttribute new_attr = doc.CreateAttribute(attr.Name);
					new_attr.Value=attr.Value;
					newNode.Attributes.Append(new_attr);
				}
			}
			if (node.ChildNodes!=null)
			{
				foreach (XmlNode childNode in node.ChildNodes)
				{
					newNode.AppendChild(CloneNode(childNode, doc));
				}
			}
			if (node.NodeType == XmlNodeType.CDATA || node.NodeType == XmlNodeType.Text)
				newNode.Value = node.Value;
			return newNode;
		}

		/// <summary>
		/// doc2 wins on name clashes: if both hold a Table named Orders, only doc2's version is
		/// kept, while a Table named Items found only in doc1 is added. Neither input is modified.
		/// </summary>
		public static XmlDocument ConcatenateXmls(XmlDocument doc1, XmlDocument doc2)
		{
			if (doc1==null || doc2==null)
				throw new ArgumentNullException();

			XmlDocument doc = (XmlDocument)doc2.CloneNode(true);			
			string xpath="Databases/Database/{0}/{1}";
			ConcatenateXmlsByXPath(doc1,doc,string.Format(xpath,"Types","Type"));
			ConcatenateXmlsByXPath(doc1, doc, string.Format(xpath,"Tables","Table"));
			ConcatenateXmlsByXPath(doc1, doc, string.Format(xpath,"StoredProcedures","StoredProcedure"));
			ConcatenateXmlsByXPath(doc1,doc,string.Format(xpath,"Functions","Function"));
			ConcatenateXmlsByXPath(doc1, doc, string.Format(xpath,"Views","View"));
			
			return doc;
			
		}

		public static void ConcatenateXmlsByXPath(XmlDocument doc1, XmlDocument doc, string xpath)
		{
			foreach (XmlNode typeNode in doc1.SelectNodes(xpath))
			{
				string typeName = typeNode.Attributes["Name"].Value;
				bool exists = false;
				// The target is queried anew for each source node, so a name repeated within doc1
				// is added only once. Names compare case-sensitively, and every matched node needs
				// a Name attribute.
				foreach(XmlNode node in doc.SelectNodes(xpath))
				{
					string typeName2 = node.Attributes["Name"].Value;
					if (typeName == typeName2)
					{
						exists = true;
						break;
					}
				}
				if (!exists)
				{
					// Strips the last step, so Databases/Database/Tables/Table becomes
					// Databases/Database/Tables; the first such container receives the copy and
					// must already exist.
					string xpathFolder = xpath.Substring(0,xpath.LastIndexOf('/'));
					XmlNode foldrNode = doc.SelectSingleNode(xpathFolder);
					foldrNode.AppendChild(DBSHelper.CloneNode(typeNode, doc));
				}
			}
		}

		public static bool IsEqualsStringArrays(string[] s1, string[] s2)
		{
			// Compares element by element with IsEqualsStrings, walking the length of s1.
			for(int i=0; i< s1.Length;i++)
			{
				if(!IsEqualsStrings(s1[i],s2[i]))
				{
					return false;
				}
			}

			return true;
		}

		public static bool IsEqualsStrings(string s1, string s2)
		{
			// Null and empty strings are equal to each other; otherwise comparison ignores case,
			// so "dbo" equals "DBO".
			if(string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
				return true;

			return string.Compare(s1,s2,true) == 0;
		}
	}
}
