using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;
using System;
using System.Runtime.Serialization;

namespace WELTELIN.Entities
{
	/// <summary>Груп объектов CLASS = DEL_NORMDOC. <para>Сведения по нормативному документу</para></summary>
	[Serializable]
	public class DEL_NORMDOC : WELTELINDataObject
	{
		/// <summary>
		/// Binds the object to "WELTELIN.DEL_NORMDOC", which must stay equal to _Entity.
		/// </summary>
		public DEL_NORMDOC() : base("WELTELIN.DEL_NORMDOC") { }
		/// <summary>
		/// Used by KernelGetObject() for a blank copy that keeps the DataName.
		/// </summary>
		protected DEL_NORMDOC(string DataName) : base(DataName) { }
		/// <summary>
		/// Builds an object for an existing record from its description, workspace and key.
		/// </summary>
		protected DEL_NORMDOC(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue ) { }
		/// <summary>
		/// Deserialization constructor required by [Serializable].
		/// </summary>
		protected DEL_NORMDOC(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#region public static readonly StepString

		/// <summary>
		/// Unlike the other two types, this one has no choice or link fields, only plain typed
		/// fields.
		/// </summary>
		public static readonly StepString siaNormDocID = new StepString(aNormDocID);	
		public static readonly StepString siaDocName = new StepString(aDocName);	
		public static readonly StepString siaDocDate = new StepString(aDocDate);	
		public static readonly StepString siaDocNum = new StepString(aDocNum);	
		public static readonly StepString siaDocType = new StepString(aDocType);	
		public static readonly StepString siaDocIMGID = new StepString(aDocIMGID);	
		public static readonly StepString siaIsDelete = new StepString(aIsDelete);	
		#endregion
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.NormDocID</summary>
		public GuidField NormDocID => (GuidField)this.Fields[aNormDocID];
 
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.DocName</summary>
		public StringField DocName => (StringField)this.Fields[aDocName];
 
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.DocDate</summary>
		public DateTimeField DocDate => (DateTimeField)this.Fields[aDocDate];
 
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.DocNum</summary>
		public StringField DocNum => (StringField)this.Fields[aDocNum];
 
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.DocType</summary>
		public IntField DocType => (IntField)this.Fields[aDocType];
 
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.DocIMGID</summary>
		public IntField DocIMGID => (IntField)this.Fields[aDocIMGID];
 
		/// <summary>Поле объекта WELTELIN.DEL_NORMDOC.IsDelete</summary>
		public BoolField IsDelete => (BoolField)this.Fields[aIsDelete];
		
		/// <summary>
		/// Returns the concrete type so casts in GetInstance succeed on loaded objects.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DEL_NORMDOC(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates a new blank DEL_NORMDOC under the same DataName.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new DEL_NORMDOC(this.DataName);
		}

		/// <summary>
		/// Получить экземпляр DEL_NORMDOC
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static DEL_NORMDOC GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no workspace the shared lookup is used; otherwise the object is created in the
			// given apartment.
			if (apartment == null)
				return (DEL_NORMDOC)GetInstance(_Entity, isNew);
			else
				return (DEL_NORMDOC)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить существующий экземпляр DEL_NORMDOC
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new DEL_NORMDOC GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The cast fails if the key resolves to an object of another type.
			if (apartment == null)
				return (DEL_NORMDOC)GetInstance(_Entity, primaryKey);
			else
				return (DEL_NORMDOC)apartment.GetInstance(_Entity, primaryKey);
		}
	/// <summary>Имя объекта описания</summary>
	public const string ObjectDescription = "Сведения по нормативному документу";

	/// <summary>Абсолютное имя объекта описания</summary>
	public new const string _Entity = "WELTELIN.DEL_NORMDOC";
	/// <summary>Имя поля NormDocID</summary>
	public const string aNormDocID = "NormDocID";
	/// <summary>Имя поля DocName</summary>
	public const string aDocName = "DocName";
	/// <summary>Имя поля DocDate</summary>
	public const string aDocDate = "DocDate";
	/// <summary>Имя поля DocNum</summary>
	public const string aDocNum = "DocNum";
	/// <summary>Имя поля DocType</summary>
	public const string aDocType = "DocType";
	/// <summary>Имя поля DocIMGID</summary>
	public const string aDocIMGID = "DocIMGID";
	/// <summary>Имя поля IsDelete</summary>
	public const string aIsDelete = "IsDelete";
	}
}
