namespace IesResult
{
	using System;

	/// <summary>
	/// Справочник результата оказания медицинской помощи
	///
	/// Table name: IES.V009_RESULT
	/// </summary>
	[Serializable]
	public class Result : Common.Data.PersistentObjectBase
	{
		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public Result() : base("IES.V009_RESULT")
		{
		}

		/// <summary>
		/// Конструктор с указанием источника данных.
		/// </summary>
		/// <param name="DataName">Наименование источника данных</param>
		protected Result(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Загружает данные из базы данных.
		/// </summary>
		/// <param name="od"><see cref="Data2.ObjectDefinition"/>.</param>
		/// <param name="apartment">Контекст, в котором должны выполняться действия над базой данных.</param>
		/// <param name="pkValue">Значения первичного ключа, на основании которых выбираются данные.</param>
		protected Result(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)	: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		/// <param name="info"><see cref="System.Runtime.Serialization.SerializationInfo"/>.</param>
		/// <param name="context"><see cref="System.Runtime.Serialization.StreamingContext"/>.</param>
		protected Result(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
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
			// Builds the instance for a definition, session and key, so records come back as
			// Result rather than the base class.
			return new Result(f, s, ap);
		}

		/// <summary>
		/// Создает копию текущего объекта.
		/// </summary>
		/// <returns>Копия объекта.</returns>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// The copy goes through the single-argument constructor, keeping this class's table
			// binding.
			return new Result(Runtime2.EntityHelper.osj(this));
		}
		#endregion

		#region Properties

		#region IDRMP

		/// <summary>
		/// Код результата обращения
		///
		/// Column name: IDRMP
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue RmpId()
		{
			// The column name string must match rmpIdField below; both refer to the same key
			// column.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDRMP");
		}

		#endregion

		#region RMPNAME

		/// <summary>
		/// Наименование результата обращения
		///
		/// Column name: RMPNAME
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue RmpName()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RMPNAME");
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
			// OtherCode is read as a code value while RegionalCode and RegionalName are read as
			// text.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OtherCode");
		}

		#endregion

		#region RegionalCode

		/// <summary>
		/// Региональный код записи
		///
		/// Column name: RegionalCode
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue RegionalCode()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalCode");
		}

		#endregion

		#region RegionalName

		/// <summary>
		/// Региональное наименование записи
		///
		/// Column name: RegionalName
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue RegionalName()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalName");
		}

		#endregion

		#region DL_USLOV

		/// <summary>
		/// Column name: DL_USLOV
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public IesMedicalTerms.MedicalTerm Conditions()
		{
			// DL_USLOV holds a reference to a medical term; the raw field value is converted and
			// cast to MedicalTerm, so the column must point to records of that table.
			return (IesMedicalTerms.MedicalTerm)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DL_USLOV"));
		}

		/// <summary>
		/// Column name: DL_USLOV
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void SetConditions(IesMedicalTerms.MedicalTerm value)
		{
			// Writes through the same DL_USLOV field that Conditions reads, so both must use the
			// same column name as conditionsField.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DL_USLOV"), value);
		}
		#endregion
		#endregion

		#region Overloaded static methods

		#region Create methods

		/// <summary>
		/// Without a session the table is loaded outside any session context; with one, the load
		/// goes through that session.
		/// </summary>
		public static Result Get (bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (Result)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V009_RESULT", f);
			else
				return (Result)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V009_RESULT", f);
		}

		/// <summary>
		/// The key object must match the IDRMP column type; the table name string must equal the
		/// one used in the default constructor.
		/// </summary>
		public static Result GetByKey (object f, Domain.Session s = null)
		{
			if (s == null)
				return (Result)Runtime2.EntityCreator.osz("IES.V009_RESULT", f);
			else
				return (Result)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V009_RESULT", f);
		}
		#endregion
		#endregion

		#region Static methods

		#region Properties fields

	/// <summary>
	/// These constants repeat the column names used as literals in the accessors, including
	/// DL_USLOV for the term link, and must change together with them.
	/// </summary>
	static FieldNames.FieldName rmpIdField = new FieldNames.FieldName("IDRMP");
	static FieldNames.FieldName rmpNameField = new FieldNames.FieldName("RMPNAME");
	static FieldNames.FieldName dateBeginField = new FieldNames.FieldName("DATEBEG");
	static FieldNames.FieldName dateEndField = new FieldNames.FieldName("DATEEND");
	static FieldNames.FieldName otherCodeField = new FieldNames.FieldName("OtherCode");
	static FieldNames.FieldName regionalCodeField = new FieldNames.FieldName("RegionalCode");
	static FieldNames.FieldName regionalNameField = new FieldNames.FieldName("RegionalName");
	static FieldNames.FieldName conditionsField = new FieldNames.FieldName("DL_USLOV");
		#endregion
		#endregion

	}
}
