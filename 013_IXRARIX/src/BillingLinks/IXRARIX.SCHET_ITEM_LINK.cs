using System;

namespace BillingLinks
{
	[System.Serializable()]
	public partial class InvoiceItemLink : Common.Data.PersistentObjectBase
	{

#region Конструкторы

		/// <summary>
		/// The entity name must match the string used in Create and CreateFrom below, or the
		/// objects would be built from different definitions.
		/// </summary>
		public InvoiceItemLink() : base("IXRARIX.SCHET_ITEM_LINK") { }
		//конструктор с параметром - имя сущности
		protected InvoiceItemLink(string DataName) : base(DataName) { }
		protected InvoiceItemLink(
			Data2.ObjectDefinition od
			, Domain.Session apartment
			, object pkValue)
			: base(od, apartment, pkValue) { }

		protected InvoiceItemLink(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateNew(
			Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Factory hook for the base; returning a different type would break the casts in
			// Create and CreateFrom.
			return new BillingLinks.InvoiceItemLink(f, s, ap);
		}
		#endregion

		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new BillingLinks.InvoiceItemLink(this.NativeDataObject.KernelForm);
		}

#region Свойства
		/// <summary>
		/// Свойство "" (SchetItemLinkID).
		/// Тип данных: Первичный ключ.
		/// Первичный ключ сущности <see cref="BillingLinks.InvoiceItemLink"/>.
		/// </summary>
		public Types.IdValue SchetItemLinkID
		{
			// The primary key is read-only here, so code cannot reassign an object's identity
			// through this property.
			get { return (Types.IdValue)this.Indexers["SchetItemLinkID"]; }
		}

		/// <summary>
		/// Свойство "" (LinkType).
		/// Тип данных: Класс.
		/// Может содержать значения из перечисления <see cref="Codes.CodeValue"/>.
		/// </summary>
		public Codes.CodeValue LinkType
		{
			// LinkType and LinkObjectID have no setters here; only SchetSluch and ExpertiseError
			// can be assigned through this class.
			get { return (Codes.CodeValue)this.Indexers["LinkType"]; }
		}

		/// <summary>
		/// Свойство "" (LinkObjectID).
		/// Тип данных: Первичный ключ.
		/// </summary>
		public Types.IdValue LinkObjectID
		{
			get { return (Types.IdValue)this.Indexers["LinkObjectID"]; }
		}

		/// <summary>
		/// Свойство "Случай оказания медицинской помощи" (SchetSluch).
		/// Тип данных: Insurance.Claims.AccountCase.
		/// </summary>
		public Insurance.Claims.AccountCase SchetSluch
		{
			get { return (Insurance.Claims.AccountCase)this.Indexers["SchetSluch"]; }
			set { this.Indexers["SchetSluch"] = value;}
		}

		/// <summary>
		/// Свойство "" (ExpertiseError).
		/// Тип данных: Словарь.
		/// Может содержать значения из перечисления <see cref="Expertise2.ExpertiseError"/>.
		/// </summary>
		public Expertise2.ExpertiseError ExpertiseError
		{
			get { return (Expertise2.ExpertiseError)this.Indexers["ExpertiseError"]; }
			set { this.Indexers["ExpertiseError"] = value;}
		}

#endregion

		/// <summary>
		/// возвращает пустой экземпляр класса InvoiceItemLink
		/// </summary>
		/// <param name="f">Автоматически загружать пржи запросе</param>
		public static InvoiceItemLink Create(bool f = true, Domain.Session s = null)
		{
			// A null session means the object comes from the default source instance rather than
			// from a caller's session.
			if (s == null)
				return (InvoiceItemLink)SourceInstances.DefaultInstance.CreateInstance("IXRARIX.SCHET_ITEM_LINK", f);
			else
				return (InvoiceItemLink)s.NewObject("IXRARIX.SCHET_ITEM_LINK", f);
		}

		/// <summary>
		/// возвращает существующий экземпляр класса InvoiceItemLink из источника данных
		/// </summary>
		/// <param name="f">pkValue - значение первичного ключа</param>
		public static InvoiceItemLink CreateFrom(object f, Domain.Session s = null)
		{
			// Loads by primary key; the cast assumes the source maps this entity name to
			// InvoiceItemLink.
			if (s == null)
				return (InvoiceItemLink)SourceInstances.DefaultInstance.GetInstance("IXRARIX.SCHET_ITEM_LINK", f);
			else
				return (InvoiceItemLink)s.GetObject("IXRARIX.SCHET_ITEM_LINK", f);
		}
    }
}

namespace Billing4 {
	public partial class InvoiceFile
	{
		static InvoiceFile()
		{
			IsSignedName = new FieldNames.FieldName("IsSigned");
			IsDeleteName = new FieldNames.FieldName("IsDelete");
			SchetName = new FieldNames.FieldName("Schet");
			SignersName = new FieldNames.FieldName("Signers");
		}
	}
}

namespace BillingLinks {
	public partial class InvoiceItemLink
	{
		static InvoiceItemLink()
		{
			// The static constructor fills the field-name statics once, before any static member
			// of the class is used.
			SchetItemLinkIDName = new FieldNames.FieldName("SchetItemLinkID");
			LinkTypeName = new FieldNames.FieldName("LinkType");
			LinkObjectIDName = new FieldNames.FieldName("LinkObjectID");
			SchetSluchName = new FieldNames.FieldName("SchetSluch");
			ExpertiseErrorName = new FieldNames.FieldName("ExpertiseError");
			// LinkSluchName and LinkUslName get field names even though this file has no
			// properties for them.
			LinkSluchName = new FieldNames.FieldName("LinkSluch");
			LinkUslName = new FieldNames.FieldName("LinkUsl");
		}
	}
}
