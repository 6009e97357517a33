// Stands in for the framework's object persistence calls (GEst.Common.BaseObject: Save, Delete, Fetch,
// FetchAttributes): Save and Delete run the processes "Save" and "Delete" on the object (on the server,
// in place; on the client, sent to it); Fetch reads the object's attributes (and the child lists it names) from the server's store.
using System.Linq;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Common;

namespace GEst.Common
{
    public abstract partial class BaseObject
    {
        public const string SaveProcessName = "Save";
        public const string DeleteProcessName = "Delete";

        /// <summary>
        /// Attributes Fetch reads (all when none is named).
        /// </summary>
        [System.NonSerialized]
        private PathsCollection fetchAttributes;

        public PathsCollection FetchAttributes
        {
            get { return fetchAttributes ?? (fetchAttributes = new PathsCollection()); }
            set { fetchAttributes = value; }
        }

        public void Save() { new Process(SaveProcessName, this).Run(); }

        public void Delete() { new Process(DeleteProcessName, this).Run(); }

        /// <summary>
        /// Reads the stored values of the fetched attributes into this object; refresh: also over values it holds.
        /// </summary>
        public void Fetch(bool refresh)
        {
            var stored = PrimaryKey == null ? null : Apartment.Root.Find(Description, PrimaryKey);
            if (stored == null || stored == this)
                return;
            // a path names the attribute of its first step (after the entity casts): the objects it leads to are the store's own
            bool named(ObjectField field, Path p) => p.SkipWhile(s => s is StepAs).FirstOrDefault()?.ToString() == field.Name;
            foreach (ObjectField field in stored.Fields)
            {
                if (field is ChildList children && FetchAttributes.Any(p => named(field, p)))
                    foreach (BaseObject child in children)
                        ((ChildList)Fields[field.Name]).AddQuiet(child);
                if (field is ChildList || !field.IsAssigned)
                    continue;
                if (FetchAttributes.Count > 0 && !FetchAttributes.Any(p => named(field, p) || p.ToString() == Step.All.Name))
                    continue;
                if (refresh || !Fields[field.Name].IsAssigned)
                    Fields[field.Name].Value = field.Value;
            }
        }
    }
}
