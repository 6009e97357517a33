using System;

namespace Dictionary.PolicyForm
{
	/// <summary>
	/// Классификатор видов бланков полисов
	/// </summary>
	[Serializable]
	/// <summary>
	/// .NET провайдер для IES.R002_POLICY_FORM
	/// </summary>
	public class PolicyFormEntry : Common.Data.PersistentObjectBase
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор. 
		/// </summary>
		public PolicyFormEntry() : base("IES.R002_POLICY_FORM") { }
		
		/// <summary>
		/// Для внутреннего использования
		/// </summary>
		protected PolicyFormEntry(string DataName) : base(DataName) { }
		 
		/// <summary>
		/// Конструктор. 
		/// </summary>
		/// <param name="od">Редактор данных для класса</param>
		/// <param name="apartment">Раздел БД для класса</param>
		/// <param name="pkValue">Первичный ключ</param>
		protected PolicyFormEntry(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment , pkValue) { }
		
		/// <summary>
		/// Конструктор для клонирования и сериализации
		/// </summary>
		protected PolicyFormEntry(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion

		#region Методы переопределяемые для внутреннего использования

		/// <summary>
		/// Виртуальный конструктор
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Called by the base class to create an instance bound to a definition, session and
			// key, so loaded rows come back as PolicyFormEntry.
			return new PolicyFormEntry(f, s, ap);
		}

		/// <summary>
		/// Виртуальный конструктор
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// Builds an empty instance under the data name taken from this object, so the copy
			// stays in the same data class.
			return new PolicyFormEntry(Runtime2.EntityHelper.osj(this));
		}
		#endregion

		#region Атрибуты и Методы взаимодействующие с внешними объектами

		#region Kod
		/// <summary> Kod
		/// </summary>
		public static readonly
			FieldNames.FieldName
			CodeField = new FieldNames.FieldName("Kod");

		/// <summary>
		/// R002_POLICY_FORM_KOD [атрибут типа Integer]
		/// </summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue
			Code()
		{
			// Kod is an Integer attribute here and comes back as a CodeValue, unlike the Char code
			// in the change reason directory; casting it to TextValue would fail at run time.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "Kod");
		}
		#endregion
		#region Opis
		/// <summary> Opis
		/// </summary>
		public static readonly
			FieldNames.FieldName
			DescriptionField = new FieldNames.FieldName("Opis");

		/// <summary>
		/// R002_POLICY_FORM_OPIS [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			Description()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "Opis");
		}
		#endregion
		#region DATEBEG
		/// <summary> DATEBEG
		/// </summary>
		public static readonly
			FieldNames.FieldName
			DateBeginField = new FieldNames.FieldName("DATEBEG");

		/// <summary>
		/// R002_POLICY_FORM_DATEBEG [атрибут типа DateTime]
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue
			DateBegin()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "DATEBEG");
		}
		#endregion
		#region DATEEND
		/// <summary> DATEEND
		/// </summary>
		public static readonly
			FieldNames.FieldName
			DateEndField = new FieldNames.FieldName("DATEEND");

		/// <summary>
		/// R002_POLICY_FORM_DATEEND [атрибут типа DateTime]
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue
			DateEnd()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "DATEEND");
		}
		#endregion

		/// <summary>
		/// Получить экземпляр объекта любого типа класса по первичному ключу, или создать новый
		/// </summary>
		public static PolicyFormEntry Create(
			bool f = true, Domain.Session s = null)
		{
			// Without a session the default storage is used; with one, the instance belongs to
			// that session.
			if (s == null)
				return (PolicyFormEntry)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
					"IES.R002_POLICY_FORM", f);

			return (PolicyFormEntry)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
				s, "IES.R002_POLICY_FORM", f);
		}

		/// <summary>
		/// Получить экземпляр объекта любого типа класса по первичному ключу, или null
		/// </summary>
		public static PolicyFormEntry CreateFromKey(
			object f, Domain.Session s = null)
		{
			// Finds the row for the key in the default storage or in the given session; the
			// summary promises null when none matches.
			if (s == null)
				return (PolicyFormEntry)Runtime2.EntityCreator.osz("IES.R002_POLICY_FORM", f);

			return (PolicyFormEntry)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.R002_POLICY_FORM", f);
		}
		#endregion
	}
}
