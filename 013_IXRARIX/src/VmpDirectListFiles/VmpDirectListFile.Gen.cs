/*
 * Wraps the stored file object of data name "IXRARIX.VMP_DIRECT_LIST_FILE" on FileObjectBase and
 * adds a single link to a VmpDirectList. Construction, cloning and lookup follow the same pattern
 * as the record classes, with Create and FromKey picking session-free or session-bound helpers by
 * whether a session is given.
 */
using System;
using System.Runtime.Serialization;
using Runtime2;
namespace VmpDirectListFiles
{
    [Serializable]
    public class VmpDirectListFile : Common.Files.FileObjectBase
    {
        public VmpDirectListFile() : base("IXRARIX.VMP_DIRECT_LIST_FILE")
        {
        }
        
        protected VmpDirectListFile(string DataName) : base(DataName)
        {
        }
        
        protected VmpDirectListFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        
        protected VmpDirectListFile(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new VmpDirectListFile(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateClone()
        {
            return new VmpDirectListFile(EntityHelper.GetDataName(this));
        }
        
        public VmpDirectLists.VmpDirectList DirectList
        {
            get
            {
                return ((VmpDirectLists.VmpDirectList)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectList"))));
            }
            set
            {
                // Writes only the "VmpDirectList" field. The list's own File property reads a
                // separate field, "VmpDirectListFile", which this setter does not touch.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetRecord(this), "VmpDirectList"), value);
            }
        }
        
        public static VmpDirectListFile Create(bool f = true, Domain.Session s = null)
        {
            return s == null
                       ? (VmpDirectListFile)
                         EntityFactory.Create("IXRARIX.VMP_DIRECT_LIST_FILE", f)
                       : (VmpDirectListFile)EntityLoader.Create(s, "IXRARIX.VMP_DIRECT_LIST_FILE", f);
        }
        
        public static VmpDirectListFile FromKey(object f, Domain.Session s = null)
        {
            return s == null
                       ? (VmpDirectListFile)EntityCreator.Load("IXRARIX.VMP_DIRECT_LIST_FILE", f)
                       : (VmpDirectListFile)EntityFinder.Find(s, "IXRARIX.VMP_DIRECT_LIST_FILE", f);
        }
        
        /// <summary>
        /// Holds the same string as VmpDirectCorrect.VmpDirectListField; keep it equal to the
        /// literal used in DirectList.
        /// </summary>
        public static readonly FieldNames.FieldName DirectListField = new FieldNames.FieldName("VmpDirectList");
    }
}
