using System;

namespace Dictionary.MekMpr
{
	/// <summary>
	/// Maps the data class "IES.Q023_MEK_MPR" onto a typed object; every accessor below reads its
	/// attribute by the exact field name string, so a renamed column must be changed both in the
	/// FieldName constant and in the accessor.
	/// </summary>
	[Serializable]
	/// <summary>
	/// .NET провайдер для IES.Q023_MEK_MPR
	/// </summary>
	public class MekMprEntry : Common.Data.PersistentObjectBase
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор. 
		/// </summary>
		public MekMprEntry() : base("IES.Q023_MEK_MPR") { }
		
		/// <summary>
		/// Для внутреннего использования
		/// </summary>
		protected MekMprEntry(string DataName) : base(DataName) { }
		 
		/// <summary>
		/// Конструктор. 
		/// </summary>
		/// <param name="od">Редактор данных для класса</param>
		/// <param name="apartment">Раздел БД для класса</param>
		/// <param name="pkValue">Первичный ключ</param>
		protected MekMprEntry(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment , pkValue) { }
		
		/// <summary>
		/// Конструктор для клонирования и сериализации
		/// </summary>
		protected MekMprEntry(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion

		#region Методы переопределяемые для внутреннего использования

		/// <summary>
		/// Виртуальный конструктор
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			// Called by the base class when it needs a new instance bound to a definition, session
			// and primary key; returning the concrete type keeps loaded rows castable to
			// MekMprEntry.
			return new MekMprEntry(f, s, ap);
		}

		/// <summary>
		/// Виртуальный конструктор
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92()
		{
			// Builds an empty instance from the data name that osj reads off this object, so a
			// copy stays in the same data class as the original.
			return new MekMprEntry(Runtime2.EntityHelper.osj(this));
		}
		#endregion

		#region Атрибуты и Методы взаимодействующие с внешними объектами

		#region Q023MekMprID
		/// <summary> Q023MekMprID
		/// </summary>
		public static readonly
			FieldNames.FieldName
			IdField = new FieldNames.FieldName("Q023MekMprID");

		/// <summary>
		/// ID [атрибут типа Integer]
		/// </summary>
		public Types.IdValue
			Id()
		{
			// The result of the field lookup is cast straight to IdValue; if the attribute type in
			// the data definition changes, this cast fails at run time, not at compile time.
			return (Types.IdValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "Q023MekMprID");
		}
		#endregion
		#region ID_TEST
		/// <summary> ID_TEST
		/// </summary>
		public static readonly
			FieldNames.FieldName
			TestIdField = new FieldNames.FieldName("ID_TEST");

		/// <summary>
		/// Код [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			TestId()
		{
			// The same field name "ID_TEST" is held in TestIdField; both must stay equal or
			// lookups by constant and by accessor will target different attributes.
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "ID_TEST");
		}
		#endregion
		#region DESC_TEST
		/// <summary> DESC_TEST
		/// </summary>
		public static readonly
			FieldNames.FieldName
			TestDescriptionField = new FieldNames.FieldName("DESC_TEST");

		/// <summary>
		/// Описание [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			TestDescription()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "DESC_TEST");
		}
		#endregion
		#region NSI_OBJ
		/// <summary> NSI_OBJ
		/// </summary>
		public static readonly
			FieldNames.FieldName
			NsiObjectField = new FieldNames.FieldName("NSI_OBJ");

		/// <summary>
		/// NSI_OBJ [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			NsiObject()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "NSI_OBJ");
		}
		#endregion
		#region NSI_EL
		/// <summary> NSI_EL
		/// </summary>
		public static readonly
			FieldNames.FieldName
			NsiElementField = new FieldNames.FieldName("NSI_EL");

		/// <summary>
		/// NSI_EL [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			NsiElement()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "NSI_EL");
		}
		#endregion
		#region USL_TEST
		/// <summary> USL_TEST
		/// </summary>
		public static readonly
			FieldNames.FieldName
			TestConditionField = new FieldNames.FieldName("USL_TEST");

		/// <summary>
		/// usl_test [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			TestCondition()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "USL_TEST");
		}
		#endregion
		#region VAL_EL
		/// <summary> VAL_EL
		/// </summary>
		public static readonly
			FieldNames.FieldName
			ValueElementField = new FieldNames.FieldName("VAL_EL");

		/// <summary>
		/// VAL_EL [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			ValueElement()
		{
			// Like the other text attributes, the value comes back as a TextValue wrapper, not a
			// string, so callers read and write through that wrapper.
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "VAL_EL");
		}
		#endregion
		#region COMMENT
		/// <summary> COMMENT
		/// </summary>
		public static readonly
			FieldNames.FieldName
			CommentField = new FieldNames.FieldName("COMMENT");

		/// <summary>
		/// COMMENT [атрибут типа Char]
		/// </summary>
		public __ne48c0643124cfecc19c98cff.TextValue
			Comment()
		{
			return (__ne48c0643124cfecc19c98cff.TextValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "COMMENT");
		}
		#endregion
		#region DATEBEG
		/// <summary> DATEBEG
		/// </summary>
		public static readonly
			FieldNames.FieldName
			DateBeginField = new FieldNames.FieldName("DATEBEG");

		/// <summary>
		/// DATEBEG [атрибут типа DateTime]
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue
			DateBegin()
		{
			// DATEBEG and DATEEND are returned as separate DateValue wrappers; nothing here checks
			// that the begin date comes before the end date.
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
		/// DATEEND [атрибут типа DateTime]
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue
			DateEnd()
		{
			return (b48ed280d5714673a5a2285833469aac.DateValue)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "DATEEND");
		}
		#endregion
		#region Q018DescrR
		/// <summary> Q018DescrR
		/// </summary>
		public static readonly
			FieldNames.FieldName
			DescriptionField = new FieldNames.FieldName("Q018DescrR");

		/// <summary>
		/// NSI_027_DESCRECORD [атрибут типа Ссылка на объект]
		/// </summary>
		public Ies.DescrModel.DescrRecord
			Description()
		{
			// A reference attribute is stored as a field object, so ovy turns it into the
			// referenced DescrRecord before the cast; skipping that step would make the cast fail.
			return (Ies.DescrModel.DescrRecord)
				Runtime2.ValueConverter.ovy(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
						Runtime2.EntityAccess.phc(this), "Q018DescrR"));
		}

		/// <summary>
		/// NSI_027_DESCRECORD [атрибут типа Ссылка на объект]
		/// </summary>
		public void
			SetDescription(Ies.DescrModel.DescrRecord value)
		{
			// Writes through the field object found for "Q018DescrR" rather than a stored member,
			// so the change is tracked by the base object the same way as any other attribute
			// edit.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "Q018DescrR"), value);
		}
		#endregion
		#region Q023MekMprTypeMds
		/// <summary> Q023MekMprTypeMds
		/// </summary>
		public static readonly
			FieldNames.FieldName
			TypeMdsField = new FieldNames.FieldName("Q023MekMprTypeMds");

		/// <summary>
		/// NSI_118_LISTSRCTYPE [атрибут типа Ссылка на коллекцию]
		/// </summary>
		public __nef40760483bc017dbaefce9e.EntityCollection
			TypeMds()
		{
			// Returns the live collection held by the field, so adding to or removing from it
			// changes this object's links directly.
			return (__nef40760483bc017dbaefce9e.EntityCollection)
				Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(
					Runtime2.EntityAccess.phc(this), "Q023MekMprTypeMds");
		}
		#endregion

		/// <summary>
		/// Получить экземпляр объекта любого типа класса по первичному ключу, или создать новый
		/// </summary>
		public static MekMprEntry Create(
			bool f = true, Domain.Session s = null)
		{
			// With no session the factory works on the default storage; with a session the
			// instance is loaded into that session, so objects from different sessions are never
			// mixed.
			if (s == null)
				return (MekMprEntry)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
					"IES.Q023_MEK_MPR", f);

			return (MekMprEntry)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
				s, "IES.Q023_MEK_MPR", f);
		}

		/// <summary>
		/// Получить экземпляр объекта любого типа класса по первичному ключу, или null
		/// </summary>
		public static MekMprEntry CreateFromKey(
			object f, Domain.Session s = null)
		{
			// With no session the key is looked up in the default storage; the summary promises
			// null when the key matches no row, so callers must check the result.
			if (s == null)
				return (MekMprEntry)Runtime2.EntityCreator.osz("IES.Q023_MEK_MPR", f);

			return (MekMprEntry)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.Q023_MEK_MPR", f);
		}
		#endregion
	}
}
