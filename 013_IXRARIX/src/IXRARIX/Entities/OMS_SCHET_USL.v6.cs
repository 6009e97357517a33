/*
 * Defines a service-record entity on top of SCHET_USL, using the same pattern as the case entity:
 * string attribute names, StepString aliases and typed properties that cast Fields[name].
 * OMS_SCHET_SLUCH casts each element of its SchetUsls to this type when it builds USLCODES.
 * Instances come from GetInstance through the static store or an Apartment, and the
 * KernelGetObject overrides construct this subtype. Initialize sets P_OTK to false after the base
 * setup.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable]
	public class OMS_SCHET_USL: SCHET_USL
	{
		#region => Поля, псевдонимы и коллекции сущности

		// Поля сущности объявлены в базовом классе SCHET_USL

		// Атрибуты
		public const String aPODR = "PODR";
		/// <summary>
		/// Keys into the Fields indexer; each must match the description's attribute name, since
		/// the typed properties below look fields up by these strings.
		/// </summary>
		public const String aCODE_MD = "CODE_MD";
		public const String aOurPrice = "OurPrice";
		public const String aRealPrice = "RealPrice";
		public const String aTIME_FIX = "TIME_FIX";
		public const String aTIME_IN = "TIME_IN";
		public const String aTIME_OUT = "TIME_OUT";
		public const String aP_OTK = "P_OTK";

		// Ссылки
		public const String pT001Service = "T001Service";
		public const String pNPL = "NPL";

		// Псевдонимы
		public static readonly StepString siaPODR = new StepString(aPODR);
		public static readonly StepString siaCODE_MD = new StepString(aCODE_MD);
		public static readonly StepString siaOurPrice = new StepString(aOurPrice);
		public static readonly StepString siaRealPrice = new StepString(aRealPrice);
		public static readonly StepString siaTIME_FIX = new StepString(aTIME_FIX);
		public static readonly StepString siaTIME_IN = new StepString(aTIME_IN);
		public static readonly StepString siaTIME_OUT = new StepString(aTIME_OUT);
		public static readonly StepString siaP_OTK = new StepString(aP_OTK);
		/// <summary>
		/// Path-step aliases for the two references, wrapping the same strings as pT001Service and
		/// pNPL.
		/// </summary>
		public static readonly StepString sipT001Service = new StepString(pT001Service);
		public static readonly StepString sipNPL = new StepString(pNPL);

		#endregion

		#region => Конструкторы и динамическое создание объекта

		public const String ObjectDescription = @"Сведения об услуге";
		/// <summary>
		/// Entity type name used by the public constructor and both GetInstance overloads.
		/// </summary>
		public const String _Entity = "IES.OMS_SCHET_USL";

		///<summary>Динамическое создание экземпляра сущности</summary>
		public OMS_SCHET_USL()
			:
			base(_Entity)
		{
		
		}
		#region служебные конструкторы

		protected OMS_SCHET_USL(String DataName)
			: base(DataName)
		{ }

		protected OMS_SCHET_USL(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{ }

		protected OMS_SCHET_USL(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		#endregion // служебные конструкторы

		/// <summary>
		/// Constructs this subtype so the casts to OMS_SCHET_USL in GetInstance and in
		/// OMS_SCHET_SLUCH's USLCODES loop hold.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new OMS_SCHET_USL(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new OMS_SCHET_USL(DataName);
		}

		#endregion // Конструкторы и динамическое создание объекта

		#region => Типизированные Поля, Ссылки и Коллекции
		/// <summary>
		/// Each access re-indexes Fields and casts; the field class has to match the description.
		/// </summary>
		public StringField PODR => (StringField) Fields[aPODR];
		public StringField CODE_MD => (StringField) Fields[aCODE_MD];
		public DecimalField OurPrice => (DecimalField) Fields[aOurPrice];
		public DecimalField RealPrice => (DecimalField) Fields[aRealPrice];
		public DateTimeField TIME_FIX => (DateTimeField) Fields[aTIME_FIX];
		public DateTimeField TIME_IN => (DateTimeField) Fields[aTIME_IN];
		public DateTimeField TIME_OUT => (DateTimeField) Fields[aTIME_OUT];
		public BoolField P_OTK => (BoolField) Fields[aP_OTK];

		//T001Service	Услуга
		public T001_SERVICES T001Service
		{
			get { return (T001_SERVICES)Fields[pT001Service].Value; }
			set { Fields[pT001Service].Value = value; }
		}

		//NPL	Признак проведения
		// Внутренний тип поля: VcEnumToScalarConverterDbField, а в коде возможно преобразование к следующим базовым типам: IntegerDbField
		public USL_NPL_TYPE NPL
		{
			// Unboxes Value directly to USL_NPL_TYPE, so an empty field throws instead of
			// returning a default.
			get { return (USL_NPL_TYPE)Fields[pNPL].Value; }
			set { Fields[pNPL].Value = value; }
		}
		#endregion

		#region => Методы доступа к экземплярам объекта

		public static OMS_SCHET_USL GetInstance(Boolean isNew = true, Apartment apartment = null)   
		{
			// With a null apartment the static store is used, otherwise the apartment; a bool
			// argument always selects this overload, never the primary-key one.
			if (apartment == null) 
				return (OMS_SCHET_USL)GetInstance(_Entity, isNew);
			else return (OMS_SCHET_USL)apartment.GetInstance(_Entity, isNew);
		}
		public static OMS_SCHET_USL GetInstance(Object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) 
				return (OMS_SCHET_USL)GetInstance(_Entity, primaryKey);
			else return (OMS_SCHET_USL)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion // Методы доступа к экземплярам объекта

		#region => Вычисление значений атрибутов 
		protected override void Initialize()
		{
			base.Initialize();
			// Applied after base.Initialize so P_OTK starts as false rather than empty.
			P_OTK.Value = false;
		}
		#endregion
	}
}
