/*
 * Models a document attached to one INSURED_RIGTH_PROTECT entry: a GUID identifier, a content
 * string and a name, plus a reference back to the entry. Typed properties read these from the
 * inherited Fields collection by the constant names declared at the top, and the StepString
 * statics repeat those names for expressions. KernelGetObject lets the base class build objects of
 * this type, and GetInstance creates or loads one either globally or within a given apartment.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;



using RaldaVia.Entities;


namespace IXRARIX.Entities
{
	///<summary>Прикрепленные документы</summary>
	[System.Serializable()]
	public class IRP_ATTACHMENT_DOC: IESDataObject

#region Атрибуты:

							{
		///<summary>Идентификатор</summary>
		public const string aIrpAttachmentDocID = "IrpAttachmentDocID";
		/// <summary>
		/// Attribute name of the document content, which is held in a single StringField.
		/// </summary>
		public const string aContentB64 = "ContentB64";
		/// <summary>
		/// The same literal appears again in siaName, so the two must change together.
		/// </summary>
		public const string aName = "Name";
#endregion Атрибуты:

		
		#region Ссылки на объект:

		///<summary>Страховой случай</summary>
		public const string pInsuredRigthProtect = "InsuredRigthProtect";
		#endregion Ссылки на объект:


		#region Конструкторы:

		///<summary>Объектное описание объекта</summary>
		public const string ObjectDescription = "Прикрепленные документы";

		///<summary>Сущность</summary>
		public const string _Entity = "IES.IRP_ATTACHMENT_DOC";

		///<summary>Конструктор объекта</summary>
		public IRP_ATTACHMENT_DOC() :
			base("IES.IRP_ATTACHMENT_DOC")

#endregion Конструкторы:

		{
		}
		
		
		#region Защищенные конструкторы:

		///<summary>Конструктор объекта</summary>
		protected IRP_ATTACHMENT_DOC(string DataName) :
			base(DataName)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_ATTACHMENT_DOC(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) :
			base(od, apartment, pkValue)
		{
		}

		///<summary>Конструктор объекта</summary>
		protected IRP_ATTACHMENT_DOC(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
			base(info, context) 
		{
		}

		/// <summary>
		/// Builds this concrete type for the base class from a description, an apartment and a key
		/// value.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new IRP_ATTACHMENT_DOC(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject() 
		{
			// The new object keeps the current object's DataName.
			return new IRP_ATTACHMENT_DOC(this.DataName);
		}
		#endregion Защищенные конструкторы:


		#region Заполнитель полей:

		///<summary>Идентификатор</summary>
		public GEst.Common.Fields.GuidField IrpAttachmentDocID
		{
			get
			{
				// Casts the field object, not its value. The cast throws InvalidCastException if
				// the description gives this attribute another field kind.
				return ((GEst.Common.Fields.GuidField)(this.Fields[aIrpAttachmentDocID]));
			}
		}
		
		public GEst.Common.Fields.StringField ContentB64
		{
			get
			{
				// There is no setter, so the content is changed through the returned field.
				return ((GEst.Common.Fields.StringField)(this.Fields[aContentB64]));
			}
		}
		
		public GEst.Common.Fields.StringField Name
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(this.Fields[aName]));
			}
		}
		#endregion Заполнитель полей:


		#region Свойства:

		///<summary>Страховой случай</summary>
		public INSURED_RIGTH_PROTECT InsuredRigthProtect
		{
			get
			{
				// Unwraps the reference field's Value. An empty reference yields null, and an
				// object of another type throws InvalidCastException.
				return (INSURED_RIGTH_PROTECT)(this.Fields[pInsuredRigthProtect].Value); 
			}
			set
			{
				// Stores the given entry, or null, directly as the reference value.
				this.Fields[pInsuredRigthProtect].Value = value;
			}
		}
		#endregion Свойства:


		

		#region Static методы объекта:

		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="isNew">Будет ли данный экземпляр новой записью?</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static IRP_ATTACHMENT_DOC GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment sends the request to BaseObject's global lookup. A bool argument
			// such as GetInstance(false) selects this overload, and an argument typed as object
			// selects the key overload.
			if (apartment == null)
			{
				return (IRP_ATTACHMENT_DOC)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			}
			return (IRP_ATTACHMENT_DOC)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Возвращает экземлпяр сущности
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Задает область видимости экземпляра</param>
		/// <returns></returns>
		public static IRP_ATTACHMENT_DOC GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Loads by primary key, scoped to the apartment when one is given. A Guid passed as
			// the key lands here.
			if (apartment == null)
			{
				return (IRP_ATTACHMENT_DOC)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			}
			return (IRP_ATTACHMENT_DOC)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Static методы объекта:


		#region Перечисляемые типы:

		///<summary>Имена атрибутов для выражений</summary>
		public static readonly GEst.Expression.StepString siaIrpAttachmentDocID = new GEst.Expression.StepString("IrpAttachmentDocID");
		/// <summary>
		/// These literals repeat the attribute constants rather than referencing them, so the two
		/// must stay in step.
		/// </summary>
		public static readonly GEst.Expression.StepString siaContentB64 = new GEst.Expression.StepString("ContentB64");
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");

		///<summary>Имена ссылок для выражений</summary>
		public static readonly GEst.Expression.StepString sipInsuredRigthProtect = new GEst.Expression.StepString("InsuredRigthProtect");
		#endregion Перечисляемые типы:


	}
	
}
