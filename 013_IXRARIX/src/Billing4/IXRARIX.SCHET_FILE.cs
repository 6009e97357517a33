using System;

namespace Billing4
{
	[System.Serializable()]
	public partial class InvoiceFile : Documents.DocumentBase
	{

#region Конструкторы

		/// <summary>
		/// Parameterless construction binds the instance to the entity name "IXRARIX.SCHET_FILE",
		/// the same name Create and CreateFrom pass, so all three paths resolve to one definition.
		/// </summary>
		public InvoiceFile() : base("IXRARIX.SCHET_FILE") { }
		//конструктор с параметром - имя сущности
		protected InvoiceFile(string DataName) : base(DataName) { }
		protected InvoiceFile(
			Data2.ObjectDefinition od
			, Domain.Session apartment
			, object pkValue)
			: base(od, apartment, pkValue) { }

		/// <summary>
		/// Needed because the class is marked Serializable; the base restores the state, so there
		/// is nothing to add here.
		/// </summary>
		protected InvoiceFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateNew(
			Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// The base calls this when it needs a fresh instance, so it must return this concrete
			// type, or casts in Create and CreateFrom would fail.
			return new Billing4.InvoiceFile(f, s, ap);
		}
		#endregion

		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new Billing4.InvoiceFile(this.NativeDataObject.KernelForm);
		}

#region Свойства
		/// <summary>
		/// Свойство "Подписан"  (IsSigned).
		/// Тип данных: Логический.
		/// Может содержать значения из перечисления <see cref="Values.FlagValue"/>.
		/// </summary>
		public Values.FlagValue IsSigned
		{
			// Read-only here; the flag is changed only through the base indexer, not through this
			// class.
			get { return (Values.FlagValue)this.Indexers["IsSigned"]; }
		}

		/// <summary>
		/// Свойство "Удален"  (IsDelete).
		/// Тип данных: Логический.
		/// Может содержать значения из перечисления <see cref="Values.FlagValue"/>.
		/// </summary>
		public Values.FlagValue IsDelete
		{
			get { return (Values.FlagValue)this.Indexers["IsDelete"]; }
		}

		/// <summary>
		/// Свойство "Счет" (Schet).
		/// Тип данных: MedicalBilling.BillingStatement.
		/// </summary>
		public MedicalBilling.BillingStatement Schet
		{
			get { return (MedicalBilling.BillingStatement)this.Indexers["Schet"]; }
			set { this.Indexers["Schet"] = value;}
		}

		/// <summary>
		/// Свойство "Подписанты" (Signers).
		/// </summary>
		public Collections.EntityCollection Signers
		{
			get { return (Collections.EntityCollection)this.Indexers["Signers"]; }
		}

#endregion

		/// <summary>
		/// возвращает пустой экземпляр класса InvoiceFile
		/// </summary>
		/// <param name="f">Автоматически загружать пржи запросе</param>
		public static InvoiceFile Create(bool f = true, Domain.Session s = null)
		{
			// With no session the default source instance creates the object; otherwise it is
			// created inside the given session.
			if (s == null)
				return (InvoiceFile)SourceInstances.DefaultInstance.CreateInstance("IXRARIX.SCHET_FILE", f);
			else
				return (InvoiceFile)s.NewObject("IXRARIX.SCHET_FILE", f);
		}

		/// <summary>
		/// возвращает существующий экземпляр класса InvoiceFile из источника данных
		/// </summary>
		/// <param name="f">pkValue - значение первичного ключа</param>
		public static InvoiceFile CreateFrom(object f, Domain.Session s = null)
		{
			// The key is passed through untyped; the casts expect the source to return an
			// InvoiceFile for this entity name.
			if (s == null)
				return (InvoiceFile)SourceInstances.DefaultInstance.GetInstance("IXRARIX.SCHET_FILE", f);
			else
				return (InvoiceFile)s.GetObject("IXRARIX.SCHET_FILE", f);
		}
    }
}
