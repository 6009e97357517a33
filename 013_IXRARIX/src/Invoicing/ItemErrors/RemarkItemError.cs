/*
 * Maps a record that joins one remark item to one expertise error. ErrorId reads the identifier
 * field, while the Item and Expertise relations read and write linked entities by stored field
 * name through ValueConverter and ValueWriter. Unlike InvoiceRecord and InvoiceService, it
 * declares no static load helpers.
 */
using Common.Data;
using Invoicing.Items;
using Runtime2;
using System;

namespace Invoicing.ItemErrors
{
    /// <summary>
    /// One expertise error attached to a remark item, stored under "IXRARIX.REMEK_ITEM_ERROR"; an
    /// item may therefore have several of these records.
    /// </summary>
    [Serializable]
    public class RemarkItemError : PersistentObjectBase
    {
        
        #region Конструкторы
        /// <summary>
        /// Fixes the data name "IXRARIX.REMEK_ITEM_ERROR"; a subclass chooses its own through the
        /// protected string constructor.
        /// </summary>
        public RemarkItemError() : base("IXRARIX.REMEK_ITEM_ERROR") { }

        
        protected RemarkItemError(string DataName)
            : base(DataName)
        { }

        protected RemarkItemError(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// The factory hook override makes instances created for a definition, session and key come
        /// back as RemarkItemError.
        /// </summary>
        protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new RemarkItemError(f, s, ap); }

        protected override EntityModels.EntityInstance CreateCopy() { return new RemarkItemError(EntityHelper.GetDataName(this)); }

        protected RemarkItemError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
		
        #region Адресация атрибутов
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public Types.IdValue ErrorId
        {
            // The identifier is read from RemekItemErrorID as Types.IdValue; no setter is
            // declared.
            get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RemekItemErrorID"); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public RemarkItem Item
        {
            // Reading converts the RemekItem field to an entity and casts it to RemarkItem;
            // writing stores the given RemarkItem in that same field.
            get { return (RemarkItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "RemekItem")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "RemekItem"), value); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public Expertise2.ExpertiseError Expertise
        {
            // Same pattern, bound to the ExpertiseError field and typed as
            // Expertise2.ExpertiseError.
            get { return (Expertise2.ExpertiseError)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseError")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertiseError"), value); }
        }
        #endregion

        /// <summary>
        /// These names must stay equal to the strings used in the properties above.
        /// </summary>
        public static readonly FieldNames.FieldName ErrorIdField = new FieldNames.FieldName("RemekItemErrorID");
        public static readonly FieldNames.FieldName ItemField = new FieldNames.FieldName("RemekItem");
        public static readonly FieldNames.FieldName ExpertiseField = new FieldNames.FieldName("ExpertiseError");
    }
	
}
