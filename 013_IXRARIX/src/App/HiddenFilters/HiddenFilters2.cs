/*
 * Maps rows of the IXRARIX.HIDDEN_FILTER table to a persistent entity with text and code columns,
 * a settable Entities collection and a read-only HiddenRoles collection. The static constructor
 * sets the FieldName statics. Find and FindBy load instances through the given Session or through
 * the shared ObjectStore. InitializeDefaults extends the base defaults by calling New(0) on the
 * roles collection.
 */
using System;
using System.Diagnostics;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using TextTypes;

namespace App.HiddenFilters
{
    ///<summary>
    ///Persistent class documentation.
    ///</summary>
    [Serializable()]
    public partial class HiddenFilters2 : PersistentObjectBase
    {
        #region Constructors/Destructors

        /// <summary>
        /// The data name uses the singular HIDDEN_FILTER, unlike the class name, and it must stay
        /// identical to the string in Find and FindBy.
        /// </summary>
        public HiddenFilters2() : base("IXRARIX.HIDDEN_FILTER") { }

        // no direct creation
        protected HiddenFilters2(string DataName) : base(DataName) { }

        // no direct creation
        protected HiddenFilters2(ObjectDefinition od, Session apartment, Object pkValue)
            : base(od, apartment, pkValue) { }

        // no direct creation
        protected HiddenFilters2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Lets the base create loaded instances of this subclass with the definition, session and
        /// key it received.
        /// </summary>
        protected override EntityInstance CreateWithContext(ObjectDefinition od, Session apartment, Object pkValue)
        {
            return new HiddenFilters2(od, apartment, pkValue);
        }

        /// <summary>
        /// Only DataName is passed; no property values are handed over here.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new HiddenFilters2(DataName);
        }

        static HiddenFilters2()
        {
            HiddenFilterIdField = new FieldName("HiddenFilterID");
            LexemField = new FieldName("Lexem");
            NameField = new FieldName("Name");
            ContextField = new FieldName("Context");
            FilterTypeField = new FieldName("FilterType");
            EntitiesField = new FieldName("Entities");
            // HiddenRolesField uses the name HiddenFilterRoless exactly as spelled, which is the
            // same string the HiddenRoles getter reads, so change both together or neither.
            HiddenRolesField = new FieldName("HiddenFilterRoless");
        }

        #endregion

        #region Properties

        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public IdValue HiddenFilterId
        {
            get { return (IdValue)_GetProperty("HiddenFilterID"); }
        }
        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public TextValue Lexem
        {
            get { return (TextValue)_GetProperty("Lexem"); }
        }
        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public TextValue Name
        {
            get { return (TextValue)_GetProperty("Name"); }
        }
        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public TextValue Context
        {
            get { return (TextValue)_GetProperty("Context"); }
        }
        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public CodeTypes.CodeValue FilterType
        {
            // Has only a getter, so FilterType cannot be written through this class.
            get { return (CodeTypes.CodeValue)_GetProperty("FilterType"); }
        }
        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public Collections.EntityCollection Entities
        {
            get { return (Collections.EntityCollection)_GetProperty("Entities"); }
            // The collection is cast to EntityInstance because _SetProperty takes that type.
            set { _SetProperty("Entities", (EntityInstance)value); }
        }
        //-------------------------------------------------------------
        [DebuggerNonUserCode]
        public FilterRoles.EntityCollection HiddenRoles
        {
            // Has only a getter, so the collection reference itself cannot be replaced through
            // this class.
            get { return (FilterRoles.EntityCollection)_GetProperty("HiddenFilterRoless"); }
        }

        #endregion
        #region Static Access
        public static HiddenFilters2 Find(bool f = true, Session s = null)
        {
            if (s != null)
                return (HiddenFilters2)s.SelectByPrimaryKey("IXRARIX.HIDDEN_FILTER", f);
            else
                return (HiddenFilters2)ObjectStore.SelectByPrimaryKey("IXRARIX.HIDDEN_FILTER", f);
        }

        public static HiddenFilters2 FindBy(Object f, Session s = null)
        {
            if (s != null)
                return (HiddenFilters2)s.LoadByPrimaryKey("IXRARIX.HIDDEN_FILTER", f);
            else
                return (HiddenFilters2)ObjectStore.LoadByPrimaryKey("IXRARIX.HIDDEN_FILTER", f);
        }
        #endregion
        /// <summary>
        /// Base defaults are applied first, so the roles collection is read only after the base has
        /// initialized the instance.
        /// </summary>
        protected override void InitializeDefaults()
        {
            base.InitializeDefaults();
            HiddenRoles.New(0);
        }
    }
}
