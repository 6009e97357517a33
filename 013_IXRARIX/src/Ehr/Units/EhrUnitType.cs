using System;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using b1c603af8c644ee58514013cfeecb0ef;
using __ne48c0643124cfecc19c98cff;

namespace Ehr.Units
{
	/// <summary>
	/// Справочник единиц измерения.
	/// </summary>
	[Serializable]
	public partial class EhrUnitType : Common.Data.PersistentObjectBase
	{
		#region Инициализация

		/// <summary>
		/// Конструктор для создания нового экземпляра.
		/// </summary>
		public EhrUnitType() : base("IES.EHR_UNIT_TYPE") { }
		
		/// <summary>
		/// Конструктор для хранилища.
		/// </summary>
		/// <param name="DataName">Кодовое имя хранилища данных.</param>
		protected EhrUnitType(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Конструктор копировальщика.
		/// </summary>
		/// <param name="od">Объект-источник.</param>
		/// <param name="apartment">Пространство, в котором создается объект.</param>
		/// <param name="pkValue">Идентификатор существующего объекта.</param>
		protected EhrUnitType(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		
		/// <summary>
		/// Конструктор для восстановления после сохранения в файл.
		/// </summary>
		/// <param name="info">Объект для десериализации.</param>
		/// <param name="context">Объект для десериализации.</param>
		protected EhrUnitType(SerializationInfo info, StreamingContext context) : base(info, context) { }
		
		/// <summary>
		/// Статический конструктор поиска существующего объекта.
		/// </summary>
		/// <param name="f">Возвращать первый объект из выборки.</param>
		/// <param name="s">Пространство, которое содержит этот объект.</param>
		/// <returns>Найденный по коллекции полей объект или первый из выборки, если объектов несколько, либо null, если объект не найден.</returns>
		public static EhrUnitType Open(bool f = true, Session s = null)
		{
			// A null session uses the default lookup, and otherwise the session-bound loader is
			// used. The storage name must match the public constructor for the cast to hold.
			if (s == null)
				return (EhrUnitType) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.EHR_UNIT_TYPE", f);
			else return (EhrUnitType) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.EHR_UNIT_TYPE", f);
		}
		
		/// <summary>
		/// Статический конструктор поиска существующего объекта.
		/// </summary>
		/// <param name="f">Критерий объекта: первичный ключ или выражение в поле строкового типа (экземпляр класса StringCondition или Expression{Func{T, bool}}). В выражении нужно явно указывать знак равенства, например: x =&gt; x.Name == &quot;Имя&quot;.</param>
		/// <param name="s">Пространство, которое содержит этот объект.</param>
		/// <returns>Найденный по коллекции полей объект или первый из выборки, если объектов несколько, либо null, если объект не найден.</returns>
		public static EhrUnitType Open(object f, Session s = null)
		{
			// A key or a string-field condition with an explicit equality locates the unit. Null
			// is returned when no unit matches.
			if (s == null)
				return (EhrUnitType) EntityCreator.osz("IES.EHR_UNIT_TYPE", f);
			else return (EhrUnitType) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.EHR_UNIT_TYPE", f);
		}
		
		/// <summary>
		/// Сгенерировать новую сущность этого класса.
		/// </summary>
		/// <param name="f">Объект для образца.</param>
		/// <param name="s">Пространство, в котором создается объект.</param>
		/// <param name="ap">Идентификатор существующего объекта.</param>
		/// <returns>Сущность.</returns>
		protected override EntityInstance __n257fd5094591df49c3e88436(ObjectDefinition f, Session s, object ap)
		{
			// Keeps loaded rows typed as EhrUnitType so that the casts in Open succeed.
			return new EhrUnitType(f, s, ap); 
		}
		
		/// <summary>
		/// Создать копию текущего объекта.
		/// </summary>
		/// <returns>Копия текущего объекта.</returns>
		protected override EntityInstance __nfb0a6755f8c573fc3697dc92() 
		{
			// The copy is built from the helper's snapshot of this unit.
			return new EhrUnitType(EntityHelper.osj(this));
		}
		
		/// <summary>
		/// Unlike the other catalogues, units carry no PARENT column. Conversion is expressed
		/// instead through CONVERSION_ID, CONVERSION_NAME and COEFFICIENT.
		/// </summary>
		static EhrUnitType()
		{
			EhrUnitTypeIdColumn = new FieldName("EhrUnitTypeID");
			IdColumn = new FieldName("ID");
			FullNameColumn = new FieldName("FULLNAME");
			ShortNameColumn = new FieldName("SHORTNAME");
			PrintNameColumn = new FieldName("PRINTNAME");
			MeasurementColumn = new FieldName("MEASUREMENT");
			UcumColumn = new FieldName("UCUM");
			// COEFFICIENT is declared here and read below as text, not as a number. Callers must
			// parse it before using it in any conversion arithmetic.
			CoefficientColumn = new FieldName("COEFFICIENT");
			ConversionIdColumn = new FieldName("CONVERSION_ID");
			ConversionNameColumn = new FieldName("CONVERSION_NAME");
			OkeiCodeColumn = new FieldName("OKEI_CODE");
			NsiCodeEecColumn = new FieldName("NSI_CODE_EEC");
			NsiElementCodeEecColumn = new FieldName("NSI_ELEMENT_CODE_EEC");
		}
		
		#endregion
		#region Управляемые свойства (пакет IES)

		/// <summary>
		/// Значение поля EhrUnitTypeID.
		/// </summary>
		public IdValue EhrUnitTypeId()
		{
			return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EhrUnitTypeID");
		}

		/// <summary>
		/// Значение поля ID.
		/// </summary>
		public CodeValue Id()
		{
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ID");
		}

		/// <summary>
		/// Значение поля FULLNAME.
		/// </summary>
		public TextValue FullName()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FULLNAME");
		}

		/// <summary>
		/// Значение поля SHORTNAME.
		/// </summary>
		public TextValue ShortName()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SHORTNAME");
		}

		/// <summary>
		/// Значение поля PRINTNAME.
		/// </summary>
		public TextValue PrintName()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRINTNAME");
		}

		/// <summary>
		/// Значение поля MEASUREMENT.
		/// </summary>
		public TextValue Measurement()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MEASUREMENT");
		}

		/// <summary>
		/// Значение поля UCUM.
		/// </summary>
		public TextValue Ucum()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "UCUM");
		}

		/// <summary>
		/// Значение поля COEFFICIENT.
		/// </summary>
		public TextValue Coefficient()
		{
			// The coefficient comes back as a text value. An empty or non-numeric entry is not
			// rejected at this point.
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COEFFICIENT");
		}

		/// <summary>
		/// Значение поля CONVERSION_ID.
		/// </summary>
		public CodeValue ConversionId()
		{
			// CONVERSION_ID is a code value naming the target of conversion. It is not a typed
			// link to another EhrUnitType entry.
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CONVERSION_ID");
		}

		/// <summary>
		/// Значение поля CONVERSION_NAME.
		/// </summary>
		public TextValue ConversionName()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CONVERSION_NAME");
		}

		/// <summary>
		/// Значение поля OKEI_CODE.
		/// </summary>
		public TextValue OkeiCode()
		{
			// OKEI_CODE is kept as text, so codes with leading zeros keep them.
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OKEI_CODE");
		}

		/// <summary>
		/// Значение поля NSI_CODE_EEC.
		/// </summary>
		public TextValue NsiCodeEec()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NSI_CODE_EEC");
		}

		/// <summary>
		/// Значение поля NSI_ELEMENT_CODE_EEC.
		/// </summary>
		public TextValue NsiElementCodeEec()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NSI_ELEMENT_CODE_EEC");
		}

		#endregion
	}
}
