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

namespace Ehr.MedicalDevices
{
	/// <summary>
	/// Справочник типов медицинских устройств.
	/// </summary>
	[Serializable]
	public partial class EhrTypeMedicalDevices : Common.Data.PersistentObjectBase
	{
		#region Инициализация

		/// <summary>
		/// Конструктор для создания нового экземпляра.
		/// </summary>
		public EhrTypeMedicalDevices() : base("IES.EHR_TYPE_MEDICAL_DEVICES") { }
		
		/// <summary>
		/// Конструктор для хранилища.
		/// </summary>
		/// <param name="DataName">Кодовое имя хранилища данных.</param>
		protected EhrTypeMedicalDevices(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Конструктор копировальщика.
		/// </summary>
		/// <param name="od">Объект-источник.</param>
		/// <param name="apartment">Пространство, в котором создается объект.</param>
		/// <param name="pkValue">Идентификатор существующего объекта.</param>
		protected EhrTypeMedicalDevices(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		
		/// <summary>
		/// Конструктор для восстановления после сохранения в файл.
		/// </summary>
		/// <param name="info">Объект для десериализации.</param>
		/// <param name="context">Объект для десериализации.</param>
		protected EhrTypeMedicalDevices(SerializationInfo info, StreamingContext context) : base(info, context) { }
		
		/// <summary>
		/// Статический конструктор поиска существующего объекта.
		/// </summary>
		/// <param name="f">Возвращать первый объект из выборки.</param>
		/// <param name="s">Пространство, которое содержит этот объект.</param>
		/// <returns>Найденный по коллекции полей объект или первый из выборки, если объектов несколько, либо null, если объект не найден.</returns>
		public static EhrTypeMedicalDevices Open(bool f = true, Session s = null)
		{
			// Both branches must use the storage name from the public constructor. With f true the
			// first of several matches is returned, and null is returned when nothing is found.
			if (s == null)
				return (EhrTypeMedicalDevices) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.EHR_TYPE_MEDICAL_DEVICES", f);
			else return (EhrTypeMedicalDevices) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.EHR_TYPE_MEDICAL_DEVICES", f);
		}
		
		/// <summary>
		/// Статический конструктор поиска существующего объекта.
		/// </summary>
		/// <param name="f">Критерий объекта: первичный ключ или выражение в поле строкового типа (экземпляр класса StringCondition или Expression{Func{T, bool}}). В выражении нужно явно указывать знак равенства, например: x =&gt; x.Name == &quot;Имя&quot;.</param>
		/// <param name="s">Пространство, которое содержит этот объект.</param>
		/// <returns>Найденный по коллекции полей объект или первый из выборки, если объектов несколько, либо null, если объект не найден.</returns>
		public static EhrTypeMedicalDevices Open(object f, Session s = null)
		{
			// The criterion is a primary key or a string-field condition with an explicit
			// equality. A session given by the caller confines the search to that session.
			if (s == null)
				return (EhrTypeMedicalDevices) EntityCreator.osz("IES.EHR_TYPE_MEDICAL_DEVICES", f);
			else return (EhrTypeMedicalDevices) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.EHR_TYPE_MEDICAL_DEVICES", f);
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
			// This factory keeps loaded rows typed as EhrTypeMedicalDevices. The Open and Parent
			// casts depend on it returning this class.
			return new EhrTypeMedicalDevices(f, s, ap); 
		}
		
		/// <summary>
		/// Создать копию текущего объекта.
		/// </summary>
		/// <returns>Копия текущего объекта.</returns>
		protected override EntityInstance __nfb0a6755f8c573fc3697dc92() 
		{
			// The copy is made from the helper's snapshot of this entry, through the storage-name
			// constructor path.
			return new EhrTypeMedicalDevices(EntityHelper.osj(this));
		}
		
		/// <summary>
		/// Property names differ from stored names here. RegistrationNumber maps to RZN and
		/// SnomedConceptId maps to SCTID, so searches by condition must use the stored names where
		/// a field name string is expected.
		/// </summary>
		static EhrTypeMedicalDevices()
		{
			EhrTypeMedicalDevicesIdColumn = new FieldName("EhrTypeMedicalDevicesID");
			IdColumn = new FieldName("ID");
			// The stored column is RZN, not a name derived from the property.
			RegistrationNumberColumn = new FieldName("RZN");
			NameColumn = new FieldName("NAME");
			LocalizationColumn = new FieldName("LOCALIZATION");
			MaterialColumn = new FieldName("MATERIAL");
			MetalColumn = new FieldName("METAL");
			SnomedConceptIdColumn = new FieldName("SCTID");
			// ORDER is read as a code value, not a number, so sorting by it follows the code
			// type's comparison rather than numeric order.
			OrderColumn = new FieldName("ORDER");
			ParentColumn = new FieldName("PARENT");
		}
		
		#endregion
		#region Управляемые свойства (пакет IES)

		/// <summary>
		/// Значение поля EhrTypeMedicalDevicesID.
		/// </summary>
		public IdValue EhrTypeMedicalDevicesId()
		{
			return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EhrTypeMedicalDevicesID");
		}

		/// <summary>
		/// Значение поля ID.
		/// </summary>
		public CodeValue Id()
		{
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ID");
		}

		/// <summary>
		/// Значение поля RZN.
		/// </summary>
		public CodeValue RegistrationNumber()
		{
			// The accessor string must stay RZN to match the column declared in the static
			// constructor.
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RZN");
		}

		/// <summary>
		/// Значение поля NAME.
		/// </summary>
		public TextValue Name()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAME");
		}

		/// <summary>
		/// Значение поля LOCALIZATION.
		/// </summary>
		public TextValue Localization()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LOCALIZATION");
		}

		/// <summary>
		/// Значение поля MATERIAL.
		/// </summary>
		public TextValue Material()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MATERIAL");
		}

		/// <summary>
		/// Значение поля METAL.
		/// </summary>
		public TextValue Metal()
		{
			return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "METAL");
		}

		/// <summary>
		/// Значение поля SCTID.
		/// </summary>
		public CodeValue SnomedConceptId()
		{
			// The SNOMED concept identifier is kept as a code value, so leading zeros or long
			// identifiers are not subject to numeric overflow here.
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SCTID");
		}

		/// <summary>
		/// Значение поля ORDER.
		/// </summary>
		public CodeValue Order()
		{
			// Order is typed as a code, so a value such as 10 may sort before 2 if compared as
			// text.
			return (CodeValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ORDER");
		}

		/// <summary>
		/// Родительский объект.
		/// </summary>
		public EhrTypeMedicalDevices Parent()
		{
			// The parent is an entry of the same device-type catalogue, which forms a tree.
			// Nothing shown here prevents an entry from being set as its own ancestor.
			return (EhrTypeMedicalDevices) ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PARENT"));
		}

		/// <summary>
		/// Установить родительский объект.
		/// </summary>
		/// <param name="value">Родительский объект.</param>
		public void SetParent(EhrTypeMedicalDevices value)
		{
			// This writes into the same PARENT field object that Parent reads.
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PARENT"), value);
		}

		#endregion
	}
}
