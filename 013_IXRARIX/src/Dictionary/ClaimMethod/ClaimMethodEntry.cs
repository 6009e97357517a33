using System;

namespace Dictionary.ClaimMethod
{
	/// <summary>
	/// Классификатор способов обращения застрахованного
	/// </summary>
	[Serializable]
	/// <summary>
	/// .NET провайдер для IES.R003_CLAIM_METHOD
	/// </summary>
	public class ClaimMethodEntry : Common.Data.PersistentObjectBase
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор. 
		/// </summary>
		public ClaimMethodEntry() : base("IES.R003_CLAIM_METHOD") { }
		
		/// <summary>
		/// Для внутреннего использования
		/// </summary>
		protected ClaimMethodEntry(string DataName) : base(DataName) { }
		 
		/// <summary>
		/// Конструктор. 
		/// </summary>
		/// <param name="od">Редактор данных для класса</param>
		/// <param name="apartment">Раздел БД для класса</param>
		/// <param name="pkValue">Первичный ключ</param>
		protected ClaimMethodEntry(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment , pkValue) { }
		
		/// <summary>
		/// Конструктор для клонирования и сериализации
		/// </summary>
		protected ClaimMethodEntry(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion

		#region Методы переопределяемые для внутреннего использования

		/// <summary>
		/// Виртуальный конструктор
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Called by the base class to create an instance bound to a definition, session and
			// key, so loaded rows come back as ClaimMethodEntry.
			return new ClaimMethodEntry(f, s, ap);
		}

		/// <summary>
		/// Виртуальный конструктор
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// Builds an empty instance under the data name taken from this object, so the copy
			// stays in the same data class.
			return new ClaimMethodEntry(Runtime2.EntityHelper.osj(this));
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
		/// FORM_KOD [атрибут типа Integer]
		/// </summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue
			Code()
		{
			// Kod is an Integer attribute returned as a CodeValue; a change of its type in the
			// data definition makes this cast fail at run time.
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
		/// FORM_OPIS [атрибут типа Char]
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
		/// FORM_DATEBEG [атрибут типа DateTime]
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
		/// FORM_DATEEND [атрибут типа DateTime]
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
		public static ClaimMethodEntry Create(
			bool f = true, Domain.Session s = null)
		{
			// Without a session the default storage is used; with one, the instance belongs to
			// that session.
			if (s == null)
				return (ClaimMethodEntry)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
					"IES.R003_CLAIM_METHOD", f);

			return (ClaimMethodEntry)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
				s, "IES.R003_CLAIM_METHOD", f);
		}

		/// <summary>
		/// Получить экземпляр объекта любого типа класса по первичному ключу, или null
		/// </summary>
		public static ClaimMethodEntry CreateFromKey(
			object f, Domain.Session s = null)
		{
			// Finds the row for the key in the default storage or in the given session; the
			// summary promises null when none matches.
			if (s == null)
				return (ClaimMethodEntry)Runtime2.EntityCreator.osz("IES.R003_CLAIM_METHOD", f);

			return (ClaimMethodEntry)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.R003_CLAIM_METHOD", f);
		}
		#endregion
	}
}
