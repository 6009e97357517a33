/*
 * Maps one record of the data source named "IES.CRITERIA_ITEM_LEXEM_HISTORY" onto typed
 * properties. Each property fetches the entity's record through EntityAccess.GetRecord and then
 * looks up a field by a literal column name. The four entity-valued properties can also write back
 * through ValueWriter.SetEntity, while the scalar ones are read-only here. The static factories
 * choose between two creation paths depending on whether a session is supplied.
 */
using System;
using Common.Data;
using Runtime2;
using CriteriaItems;
using DictionaryChanges;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace CriteriaItems {
	[Serializable()]



	public class CriteriaItemLexemHistory : PersistentObjectBase {

        #region Конструктор
		/// <summary>
		/// The public constructor binds a new instance to the fixed data name, while the protected
		/// one lets a copy keep whatever data name its source had.
		/// </summary>
		public CriteriaItemLexemHistory(): base("IES.CRITERIA_ITEM_LEXEM_HISTORY") { }
        protected CriteriaItemLexemHistory(string DataName): base(DataName) { }

		/// <summary>
		/// Used by CreateInstance to bind an instance to an object definition, a session and a
		/// primary key value.
		/// </summary>
		protected CriteriaItemLexemHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Restores a deserialized instance through the base class, which the Serializable
		/// attribute relies on.
		/// </summary>
		protected CriteriaItemLexemHistory(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Returning this concrete type makes the base machinery produce CriteriaItemLexemHistory
		/// objects rather than plain base instances.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new CriteriaItemLexemHistory(f, s, ap); }

        /// <summary>
        /// The copy is built through the DataName constructor with this instance's own data name,
        /// so a copy of an object bound to another source stays bound to it; no field values are
        /// set here.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() { return new CriteriaItemLexemHistory(EntityHelper.GetDataName(this)); }
        #endregion


		/// <summary>
		/// The getter casts the raw field directly, so a field whose runtime type differs from
		/// IdValue throws InvalidCastException instead of returning null.
		/// </summary>
		public Types.IdValue CriteriaItemId { get { return (Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "CriteriaItemID")); } }

		public Dates.DateValue DateBegin { get { return (Dates.DateValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DateBegin")); } }

		public Dates.DateValue DateEnd { get { return (Dates.DateValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DateEnd")); } }

		public Texts.TextValue Description { get { return (Texts.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Description")); } }

		public Texts.TextValue Condition { get { return (Texts.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Condition")); } }

		public Flags.FlagValue MakeCode { get { return (Flags.FlagValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "MakeCode")); } }

		public Texts.TextValue LinksCondition { get { return (Texts.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "LinksCondition")); } }

		public Texts.TextValue DescriptionCondition { get { return (Texts.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DescriptionCondition")); } }

		public Codes.CodeValue HistoryId { get { return (Codes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "HistoryID")); } }

		/// <summary>
		/// Reads convert the stored field into an entity with ValueConverter.ToEntity before
		/// casting, and writes store the given entity into the same "CriteriaGroup" field.
		/// </summary>
		public CriteriaGroups.CriteriaGroup CriteriaGroup {
			get { return (CriteriaGroups.CriteriaGroup)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "CriteriaGroup"))); }
			set { ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "CriteriaGroup"), value); }
		}

		public Expertise2.ExpertiseError ExpertiseError {
			get { return (Expertise2.ExpertiseError)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ExpertiseError"))); }
			set { ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ExpertiseError"), value); }
		}

		public ChangeTypes.ChangeType ChangeType {
			get { return (ChangeTypes.ChangeType)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ChangeType"))); }
			set { ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ChangeType"), value); }
		}

		public Changesets.ChangesetValue Changeset {
			get { return (Changesets.ChangesetValue)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Changeset"))); }
			set { ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Changeset"), value); }
		}


		/// <summary>
		/// Without a session the object comes from EntityFactory.Create, and with one from
		/// EntityLoader.Create on that session; both receive the same data name and flag.
		/// </summary>
		public static CriteriaItemLexemHistory GetById(bool f = true, Domain.Session s = null){ if(s == null){ return (CriteriaItemLexemHistory)(EntityFactory.Create("IES.CRITERIA_ITEM_LEXEM_HISTORY", f)); } return (CriteriaItemLexemHistory)(EntityLoader.Create(s,"IES.CRITERIA_ITEM_LEXEM_HISTORY", f)); }
		/// <summary>
		/// Lookup by key follows the same split, using EntityCreator.GetByKey without a session and
		/// EntityFinder.GetByKey with one.
		/// </summary>
		public static CriteriaItemLexemHistory GetByKey(object f, Domain.Session s = null){ if(s == null){ return (CriteriaItemLexemHistory)(EntityCreator.GetByKey("IES.CRITERIA_ITEM_LEXEM_HISTORY", f)); } return (CriteriaItemLexemHistory)(EntityFinder.GetByKey(s,"IES.CRITERIA_ITEM_LEXEM_HISTORY", f)); }


		
		#region Имена колонок
		/// <summary>
		/// These names repeat the literal column strings used by the property getters, so renaming
		/// a column means changing both places.
		/// </summary>
		public static readonly FieldNames.FieldName CriteriaItemIdName = new FieldNames.FieldName("CriteriaItemID");
		public static readonly FieldNames.FieldName DateBeginName = new FieldNames.FieldName("DateBegin");
		public static readonly FieldNames.FieldName DateEndName = new FieldNames.FieldName("DateEnd");
		public static readonly FieldNames.FieldName DescriptionName = new FieldNames.FieldName("Description");
		public static readonly FieldNames.FieldName ConditionName = new FieldNames.FieldName("Condition");
		public static readonly FieldNames.FieldName MakeCodeName = new FieldNames.FieldName("MakeCode");
		public static readonly FieldNames.FieldName LinksConditionName = new FieldNames.FieldName("LinksCondition");
		public static readonly FieldNames.FieldName DescriptionConditionName = new FieldNames.FieldName("DescriptionCondition");
		public static readonly FieldNames.FieldName HistoryIdName = new FieldNames.FieldName("HistoryID");
		public static readonly FieldNames.FieldName CriteriaGroupName = new FieldNames.FieldName("CriteriaGroup");
		public static readonly FieldNames.FieldName ExpertiseErrorName = new FieldNames.FieldName("ExpertiseError");
		public static readonly FieldNames.FieldName ChangeTypeName = new FieldNames.FieldName("ChangeType");
		public static readonly FieldNames.FieldName ChangesetName = new FieldNames.FieldName("Changeset");
		#endregion
	}
}
