/*
 * Wraps one loaded stop-list file as a persistent entity bound to the IES.STOP_LIST definition,
 * with typed accessors for its header columns, a stored XML document and two child collections.
 * Static getters create or load instances either through the default route or within a given
 * Session. The static constructor sets the field-name keys once, before the type is first used.
 */
using RaldaVia.SDProcessing;
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Runtime2;
namespace Insurance.StopLists
{
    /// <summary>
    /// Table: STOP_LIST
    /// </summary>
    [Serializable()]
    public partial class StopList:PersistentObjectBase
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public StopList(): base("IES.STOP_LIST")
        {
            
        }

        /// <summary>
        /// Passes the definition name straight to the base, so a derived type can bind to a
        /// definition other than IES.STOP_LIST.
        /// </summary>
        protected StopList(string DataName):base(DataName) {  }

        /// <summary>
        /// CreateWith uses this to build a list tied to a session and primary key.
        /// </summary>
        protected StopList(ObjectDefinition od, Session apartment, object pkValue):base(od, apartment, pkValue) { }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; the base restores the state.
        /// </summary>
        protected StopList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// The base calls this hook so that entities of this definition are built as StopList.
        /// </summary>
        protected override EntityInstance CreateWith(ObjectDefinition od, Session section, object pk)
        {
            return new StopList(od,section,pk);
        }

        /// <summary>
        /// Builds a fresh list from this list's definition without passing field values.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new StopList(this.getOD());
        }



        #region Class fields
        /// <summary>
        /// These accessors return the field wrapper from the indexer, not its raw value.
        /// </summary>
        public IdValue StopListId { get { return (IdValue)this["StopListID"]; } }

        public TextValue FileName { get { return (TextValue)this["FILENAME"]; } }

        public TextValue Smocod { get { return (TextValue)this["SMOCOD"]; } }

        public TextValue Przcod { get { return (TextValue)this["PRZCOD"]; } }

        public CodeValue NRecords { get { return (CodeValue)this["NRECORDS"]; } }

        public DateValue LoadDate { get { return (DateValue)this["LoadDate"]; } }

        /// <summary>
        /// Unlike the header accessors, this reads and writes the document held in the field's
        /// Value.
        /// </summary>
        public XmlDocumentValue XmlFile
        {
            get {return (XmlDocumentValue)this["XmlFile"].Value;}
            set { this["XmlFile"].Value=value; }
        }

        /// <summary>
        /// Both child sets come back as the EntityCollection field itself, so items are reached
        /// through the returned collection.
        /// </summary>
        public EntityCollection StopListItems { get { return (EntityCollection)this["StopListItems"]; } }

        public EntityCollection PolicyTasks { get { return (EntityCollection)this["PolicyTasks"]; } }


        #endregion //Class fields

        #region Class methods
        /// <summary>
        /// Returns the instance of the StopList class.
        /// </summary>
        /// <param name="LogChanges">
        ///     Indicates if chages should be logged or not. This parameter is valid for attributes with "Track changes" option enabled.
        /// </param>
        /// <param name="section">
        ///     Database section.
        /// </param>

        public static Insurance.StopLists.StopList GetStopList(bool LogChanges = true,Session section = null)
        {
            // Without a session the list comes from EntityFactory; with one, EntityLoader loads it
            // within that session, and LogChanges is passed on either way.
            if (section == null)
            {
                return (Insurance.StopLists.StopList)EntityFactory.RetrieveObject("IES.STOP_LIST", LogChanges);
            }
            else
            {
                return (Insurance.StopLists.StopList)EntityLoader.RetrieveObject(section, "IES.STOP_LIST", LogChanges);
            }
        }

        /// <summary>
        /// Returns the instance of the StopList class.
        /// </summary>
        /// <param name="pkValue">
        ///     Specifies the value of PK attribute.
        /// </param>
        /// <param name="section">
        ///     Database section.
        /// </param>
        public static Insurance.StopLists.StopList GetStopListByKey(object pkValue,Session section= null)
        {
            // A key lookup goes to EntityCreator when no session is given and to EntityFinder
            // within the given one.
            if (section == null)
            {
                return (Insurance.StopLists.StopList)EntityCreator.RetrieveObject("IES.STOP_LIST",pkValue);
            }
            else
            {
                return (Insurance.StopLists.StopList)EntityFinder.RetrieveObject(section,"IES.STOP_LIST", pkValue);
            }
        }
        #endregion //Class methods

        /// <summary>
        /// Each key name matches the column name its accessor reads, e.g. "XmlFile" for both
        /// XmlFile and xmlFileKey.
        /// </summary>
        static StopList()
        {
            stopListIdKey = new FieldName("StopListID");
            fileNameKey = new FieldName("FILENAME");
            smocodKey = new FieldName("SMOCOD");
            przcodKey = new FieldName("PRZCOD");
            nRecordsKey = new FieldName("NRECORDS");
            loadDateKey = new FieldName("LoadDate");
            xmlFileKey = new FieldName("XmlFile");
            stopListItemsKey = new FieldName("StopListItems");
            policyTasksKey = new FieldName("PolicyTasks");
        }
    }
}
