/*
 * Maps one record of the data source named "IES.DICTIONARY_BASE_CHANGE" onto typed properties,
 * reading each field by column name from the record returned by EntityAccess.GetRecord. The scalar
 * fields are read-only, while the user and DictionaryBase references convert through
 * ValueConverter.ToEntity on read and ValueWriter.SetEntity on write. The static factories create
 * or find instances, with or without a session.
 */
using System;
using Common.Data;
using Runtime2;
using CriteriaItems;
using DictionaryChanges;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace DictionaryChanges {
	[Serializable()]



	public class DictionaryBaseChange : PersistentObjectBase {

        #region Конструктор
		/// <summary>
		/// New instances use the fixed data name, and the protected overload lets CreateCopy keep
		/// the source instance's data name instead.
		/// </summary>
		public DictionaryBaseChange(): base("IES.DICTIONARY_BASE_CHANGE") { }
        protected DictionaryBaseChange(string DataName): base(DataName) { }

		protected DictionaryBaseChange(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected DictionaryBaseChange(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new DictionaryBaseChange(f, s, ap); }

        /// <summary>
        /// The copy takes this instance's data name via EntityHelper.GetDataName, and no field
        /// values are carried over in this method.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() { return new DictionaryBaseChange(EntityHelper.GetDataName(this)); }
        #endregion


		public Types.IdValue DictionaryBaseChangeId { get { return (Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DictionaryBaseChangeID")); } }

		public Texts.TextValue ChangeText { get { return (Texts.TextValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ChangeText")); } }

		public Dates.DateValue ChangeDate { get { return (Dates.DateValue)(FieldAccessor.GetField(EntityAccess.GetRecord(this), "ChangeDate")); } }

		/// <summary>
		/// The property is named Users but holds a single Accounts.User, read from and written to
		/// the "Users" column.
		/// </summary>
		public Accounts.User Users {
			get { return (Accounts.User)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Users"))); }
			set { ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "Users"), value); }
		}

		public Ies.DictionaryBase.DictionaryBase2 DictionaryBase {
			get { return (Ies.DictionaryBase.DictionaryBase2)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DictionaryBase"))); }
			set { ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetRecord(this), "DictionaryBase"), value); }
		}


		/// <summary>
		/// A null session sends creation through EntityFactory.Create, and otherwise through
		/// EntityLoader.Create bound to that session.
		/// </summary>
		public static DictionaryBaseChange GetById(bool f = true, Domain.Session s = null){ if(s == null){ return (DictionaryBaseChange)(EntityFactory.Create("IES.DICTIONARY_BASE_CHANGE", f)); } return (DictionaryBaseChange)(EntityLoader.Create(s,"IES.DICTIONARY_BASE_CHANGE", f)); }
		public static DictionaryBaseChange GetByKey(object f, Domain.Session s = null){ if(s == null){ return (DictionaryBaseChange)(EntityCreator.GetByKey("IES.DICTIONARY_BASE_CHANGE", f)); } return (DictionaryBaseChange)(EntityFinder.GetByKey(s,"IES.DICTIONARY_BASE_CHANGE", f)); }


		
		#region Имена колонок
		/// <summary>
		/// These constants hold the same column strings that the property accessors pass to
		/// FieldAccessor.GetField, so the two must stay in step.
		/// </summary>
		public static readonly FieldNames.FieldName DictionaryBaseChangeIdName = new FieldNames.FieldName("DictionaryBaseChangeID");
		public static readonly FieldNames.FieldName ChangeTextName = new FieldNames.FieldName("ChangeText");
		public static readonly FieldNames.FieldName ChangeDateName = new FieldNames.FieldName("ChangeDate");
		public static readonly FieldNames.FieldName UsersName = new FieldNames.FieldName("Users");
		public static readonly FieldNames.FieldName DictionaryBaseName = new FieldNames.FieldName("DictionaryBase");
		#endregion
	}
}
