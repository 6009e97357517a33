using System.Collections;
using System.Collections.Generic;
using System.Xml;
using GEst.Common;
using GEst.Expression;
using XmlImport = GEst.Common.XmlImport;

namespace IXRARIX.Server
{
    partial class XmlImportProcessHandler
    {
        /// <summary>
        /// Fills the owner's child lists and links from the XML elements of each child or link node. Each collection
        /// is one package: a child is found by its key among the owner's children (or, IsChildSearchInDb, among the
        /// stored objects of its entity) and updated, else made anew and added; a link without a key updates the
        /// object it holds.
        /// </summary>
        private string CompleteChilds(List<XmlImport.ElementInfo> childNodes, XmlElement xmlElement, BaseObject owner, IDictionary state)
        {
            string error = null;
            foreach (XmlImport.ElementInfo node in childNodes)
            {
                XmlNodeList xmlChilds = xmlElement.SelectNodes(node.name);
                if (xmlChilds.Count == 0)
                    continue;
                ((Hashtable)state[AddedObjects]).Remove(node.description);
                LinkOrList list = new LinkOrList(owner.Fields[node.description.Name]);
                IEnumerable found = node.IsChildSearchInDb ? new Query(node.objectDescription.Name).Run() : list;
                Dictionary<XmlImport.ObjectKey, BaseObject> existing = new Dictionary<XmlImport.ObjectKey, BaseObject>();
                foreach (BaseObject child in found)
                    if (child != null)
                        existing[node.keys != null ? node.GetDbKey(child) : new XmlImport.ObjectKey()] = child;
                foreach (XmlElement xmlChild in xmlChilds)
                {
                    string childError;
                    BaseObject child = CreateObjectFromElement(node, xmlChild, state, out childError, existing);
                    if (!string.IsNullOrEmpty(childError))
                        error += childError;
                    else if (child != null && list.GetSuchObject(child) != child)
                        list.Add(child);
                }
            }
            return error;
        }
    }
}
