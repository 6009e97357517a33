/*
 * Maps a remark item record holding an identifier and one case relation. ItemId reads the
 * RemekItemID field, and CaseInvoice reads and writes the linked OmsCase through the SchetSluch
 * field. No static load helpers are declared here.
 */
using Common.Data;
using Runtime2;
using System;

namespace Invoicing.Items
{
    /// <summary>
    /// Remark item stored under "IXRARIX.REMEK_ITEM", linking a remark to a case; its errors point
    /// back to it through RemarkItemError.Item.
    /// </summary>
    [Serializable]
    public class RemarkItem : PersistentObjectBase
    {
        
        #region Конструкторы
        /// <summary>
        /// Binds the fixed data name; CreateCopy instead reuses the current instance's data name
        /// via the protected constructor.
        /// </summary>
        public RemarkItem() : base("IXRARIX.REMEK_ITEM") { }

        
        protected RemarkItem(string DataName)
            : base(DataName)
        { }

        protected RemarkItem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// The factory hook override makes instances created for a definition, session and key come
        /// back as RemarkItem.
        /// </summary>
        protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new RemarkItem(f, s, ap); }

        protected override EntityModels.EntityInstance CreateCopy() { return new RemarkItem(EntityHelper.GetDataName(this)); }

        protected RemarkItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
		
        #region Адресация атрибутов
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public Types.IdValue ItemId
        {
            // Read-only identifier taken from RemekItemID.
            get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RemekItemID"); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public Billing.OmsCases.OmsCase CaseInvoice
        {
            // The getter casts whatever ValueConverter.ToEntity returns for SchetSluch to OmsCase;
            // the setter writes to that same field.
            get { return (Billing.OmsCases.OmsCase)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value); }
        }
        #endregion

        /// <summary>
        /// Same stored names as the getters; change them together.
        /// </summary>
        public static readonly FieldNames.FieldName ItemIdField = new FieldNames.FieldName("RemekItemID");
        public static readonly FieldNames.FieldName CaseInvoiceField = new FieldNames.FieldName("SchetSluch");
    }
	
}
