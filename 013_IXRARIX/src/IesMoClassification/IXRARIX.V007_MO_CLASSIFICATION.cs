namespace IesMoClassification
{
	using System;

	/// <summary>
	/// Классификатор медицинских организаций
	///
	/// Table name: IES.V007_MO_CLASSIFICATION
	/// </summary>
	[Serializable]
	public class MoClassification : Common.Data.PersistentObjectBase
	{
		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public MoClassification() : base("IES.V007_MO_CLASSIFICATION")
		{
		}

		/// <summary>
		/// Конструктор с указанием источника данных.
		/// </summary>
		/// <param name="DataName">Наименование источника данных</param>
		protected MoClassification(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Загружает данные из базы данных.
		/// </summary>
		/// <param name="od"><see cref="Data2.ObjectDefinition"/>.</param>
		/// <param name="apartment">Контекст, в котором должны выполняться действия над базой данных.</param>
		/// <param name="pkValue">Значения первичного ключа, на основании которых выбираются данные.</param>
		protected MoClassification(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)	: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		/// <param name="info"><see cref="System.Runtime.Serialization.SerializationInfo"/>.</param>
		/// <param name="context"><see cref="System.Runtime.Serialization.StreamingContext"/>.</param>
		protected MoClassification(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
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
			// MoClassification rather than the base class.
			return new MoClassification(f, s, ap);
		}

		/// <summary>
		/// Создает копию текущего объекта.
		/// </summary>
		/// <returns>Копия объекта.</returns>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// The copy goes through the single-argument constructor, keeping this class's table
			// binding.
			return new MoClassification(Runtime2.EntityHelper.osj(this));
		}
		#endregion

		#region Properties

		#region IDNMO

		/// <summary>
		/// Уникальный код записи
		///
		/// Column name: IDNMO
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue MoId()
		{
			// The column name string must match moIdField below; changing only one of them leaves
			// the two out of step.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDNMO");
		}

		#endregion

		#region NMONAME

		/// <summary>
		/// Наименование медицинской организации
		///
		/// Column name: NMONAME
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue MoName()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NMONAME");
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
			// DATEBEG and DATEEND bound the validity period of the record; no ordering between
			// them is enforced here.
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
		#endregion

		#region Overloaded static methods

		#region Create methods

		/// <summary>
		/// Without a session the table is loaded outside any session context; with one, the load
		/// goes through that session.
		/// </summary>
		public static MoClassification Get (bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (MoClassification)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V007_MO_CLASSIFICATION", f);
			else
				return (MoClassification)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V007_MO_CLASSIFICATION", f);
		}

		/// <summary>
		/// The key object must match the IDNMO column type; the table name string must equal the
		/// one used in the default constructor.
		/// </summary>
		public static MoClassification GetByKey (object f, Domain.Session s = null)
		{
			if (s == null)
				return (MoClassification)Runtime2.EntityCreator.osz("IES.V007_MO_CLASSIFICATION", f);
			else
				return (MoClassification)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V007_MO_CLASSIFICATION", f);
		}
		#endregion
		#endregion

		#region Static methods

		#region Properties fields

	/// <summary>
	/// These constants repeat the column names used as literals in the accessors and have to change
	/// together with them.
	/// </summary>
	static FieldNames.FieldName moIdField = new FieldNames.FieldName("IDNMO");
	static FieldNames.FieldName moNameField = new FieldNames.FieldName("NMONAME");
	static FieldNames.FieldName dateBeginField = new FieldNames.FieldName("DATEBEG");
	static FieldNames.FieldName dateEndField = new FieldNames.FieldName("DATEEND");
		#endregion
		#endregion

	}
}
