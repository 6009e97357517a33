namespace IesDictionaries
{
	using System;

	/// <summary>
	/// Пол
	///
	/// Table name: IES.V005_SEX
	/// </summary>
	[Serializable]
	public class Sex : Common.Data.PersistentObjectBase
	{
		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public Sex() : base("IES.V005_SEX")
		{
		}

		/// <summary>
		/// Конструктор с указанием источника данных.
		/// </summary>
		/// <param name="DataName">Наименование источника данных</param>
		protected Sex(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Загружает данные из базы данных.
		/// </summary>
		/// <param name="od"><see cref="Data2.ObjectDefinition"/>.</param>
		/// <param name="apartment">Контекст, в котором должны выполняться действия над базой данных.</param>
		/// <param name="pkValue">Значения первичного ключа, на основании которых выбираются данные.</param>
		protected Sex(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)	: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		/// <param name="info"><see cref="System.Runtime.Serialization.SerializationInfo"/>.</param>
		/// <param name="context"><see cref="System.Runtime.Serialization.StreamingContext"/>.</param>
		protected Sex(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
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
			// Builds the instance for a definition, session and key, so the framework can
			// materialise records of this exact type rather than the base class.
			return new Sex(f, s, ap);
		}

		/// <summary>
		/// Создает копию текущего объекта.
		/// </summary>
		/// <returns>Копия объекта.</returns>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// The copy goes through the single-argument constructor, so the result carries this
			// class's table binding.
			return new Sex(Runtime2.EntityHelper.osj(this));
		}
		#endregion

		#region Properties

		#region IDPOL

		/// <summary>
		/// Код пола
		///
		/// Column name: IDPOL
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue PolicyId()
		{
			// The column name string must match the IDPOL entry in policyIdField below; renaming
			// one without the other breaks the lookup.
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDPOL");
		}

		#endregion

		#region POLNAME

		/// <summary>
		/// Наименование пола
		///
		/// Column name: POLNAME
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue PolicyName()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "POLNAME");
		}
		#endregion
		#endregion

		#region Overloaded static methods

		#region Create methods

		/// <summary>
		/// With no session the lookup runs outside any session context; passing one routes the load
		/// through that session instead.
		/// </summary>
		public static Sex Get (bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (Sex)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V005_SEX", f);
			else
				return (Sex)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V005_SEX", f);
		}

		/// <summary>
		/// The key is passed as an untyped object, so its type must match the IDPOL column; the
		/// cast to Sex fails if the table name string is changed.
		/// </summary>
		public static Sex GetByKey (object f, Domain.Session s = null)
		{
			if (s == null)
				return (Sex)Runtime2.EntityCreator.osz("IES.V005_SEX", f);
			else
				return (Sex)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V005_SEX", f);
		}
		#endregion
		#endregion

		#region Static methods

		#region Properties fields

	/// <summary>
	/// Field name constants mirror the string literals used in the accessors and must be kept in
	/// step with them.
	/// </summary>
	static FieldNames.FieldName policyIdField = new FieldNames.FieldName("IDPOL");
	static FieldNames.FieldName policyNameField = new FieldNames.FieldName("POLNAME");
		#endregion
		#endregion

	}
}
