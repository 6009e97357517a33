namespace IesMedicalTerms
{
	using System;

	/// <summary>
	/// Медицинские термины
	///
	/// Table name: IES.V006_MEDICAL_TERMS
	/// </summary>
	[Serializable]
	public class MedicalTerm : Common.Data.PersistentObjectBase
	{
		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public MedicalTerm() : base("IES.V006_MEDICAL_TERMS")
		{
		}

		/// <summary>
		/// Конструктор с указанием источника данных.
		/// </summary>
		/// <param name="DataName">Наименование источника данных</param>
		protected MedicalTerm(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Загружает данные из базы данных.
		/// </summary>
		/// <param name="od"><see cref="Data2.ObjectDefinition"/>.</param>
		/// <param name="apartment">Контекст, в котором должны выполняться действия над базой данных.</param>
		/// <param name="pkValue">Значения первичного ключа, на основании которых выбираются данные.</param>
		protected MedicalTerm(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)	: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		/// <param name="info"><see cref="System.Runtime.Serialization.SerializationInfo"/>.</param>
		/// <param name="context"><see cref="System.Runtime.Serialization.StreamingContext"/>.</param>
		protected MedicalTerm(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region Override methods

		/// <summary>
		/// Создает пустую копию объекта.
		/// </summary>
		/// <returns>Новый объект.</returns>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Builds the instance for a definition, session and key, so records of this table come
			// back as MedicalTerm rather than the base class.
			return new MedicalTerm(f, s, ap);
		}

		/// <summary>
		/// Создает копию текущего объекта.
		/// </summary>
		/// <returns>Копия объекта.</returns>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// The copy goes through the single-argument constructor, keeping this class's table
			// binding.
			return new MedicalTerm(Runtime2.EntityHelper.osj(this));
		}
		#endregion

		#region Properties

		#region IDUMP

		/// <summary>
		/// Код термина
		///
		/// Column name: IDUMP
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue UmpId()
		{
			// The column name string must match umpIdField below; Result.Conditions also resolves
			// to this type, so the key column is shared with that link.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDUMP");
		}

		#endregion

		#region UMPNAME

		/// <summary>
		/// Наименование термина
		///
		/// Column name: UMPNAME
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue UmpName()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UMPNAME");
		}

		#endregion

		#region DATEBEG

		/// <summary>
		/// Дата начала действия записи
		///
		/// Column name: DATEBEG
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin()
		{
			// DATEBEG and DATEEND together bound the period a term is valid; nothing here checks
			// that the begin date precedes the end date.
			return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG");
		}

		#endregion

		#region DATEEND

		/// <summary>
		/// Дата конца действия записи
		///
		/// Column name: DATEEND
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND");
		}

		#endregion

		#region OtherCode

		/// <summary>
		/// Местный код записи
		///
		/// Column name: OtherCode
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue OtherCode()
		{
			// OtherCode is read as a code value while RegionalCode below is read as text, so the
			// two are not interchangeable when comparing.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OtherCode");
		}

		#endregion

		#region RegionalCode

		/// <summary>
		/// Региональный код
		///
		/// Column name: RegionalCode
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue RegionalCode()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalCode");
		}
		#endregion
		#endregion

		#region Overloaded static methods

		#region Create methods

		/// <summary>
		/// Without a session the table is loaded outside any session context; with one, the load
		/// goes through that session.
		/// </summary>
		public static MedicalTerm Get (bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (MedicalTerm)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V006_MEDICAL_TERMS", f);
			else
				return (MedicalTerm)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V006_MEDICAL_TERMS", f);
		}

		/// <summary>
		/// The key object must match the IDUMP column type; the table name string here has to equal
		/// the one in the default constructor.
		/// </summary>
		public static MedicalTerm GetByKey (object f, Domain.Session s = null)
		{
			if (s == null)
				return (MedicalTerm)Runtime2.EntityCreator.osz("IES.V006_MEDICAL_TERMS", f);
			else
				return (MedicalTerm)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V006_MEDICAL_TERMS", f);
		}
		#endregion
		#endregion

		#region Static methods

		#region Properties fields

	/// <summary>
	/// Each name must match the literal used in its accessor above, including the mixed-case
	/// OtherCode and RegionalCode.
	/// </summary>
	static FieldNames.FieldName umpIdField = new FieldNames.FieldName("IDUMP");
	static FieldNames.FieldName umpNameField = new FieldNames.FieldName("UMPNAME");
	static FieldNames.FieldName dateBeginField = new FieldNames.FieldName("DATEBEG");
	static FieldNames.FieldName dateEndField = new FieldNames.FieldName("DATEEND");
	static FieldNames.FieldName otherCodeField = new FieldNames.FieldName("OtherCode");
	static FieldNames.FieldName regionalCodeField = new FieldNames.FieldName("RegionalCode");
		#endregion
		#endregion

	}
}
