/*
 * Holds a requisites record for an expert as a data object: typed properties read its string
 * fields from the inherited Fields collection by the constants below, and one relation links the
 * record to an F004_EXPERT entry. Instances come from the static GetInstance overloads, either
 * through the base class or from an Apartment. Unlike the two entities above, it defines no
 * asString name and does not override CalculateAttribute.
 */
using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Реквизиты эксперта ЭКМП
	/// </summary>
	[Serializable]
	public class EXPERT_REQUISITE : IESDataObject
	{
		#region Constants
			
		/// <summary>
		/// a-prefixed names key the plain fields and pF004Expert keys the linked record; each must
		/// match the key used in the Fields collection.
		/// </summary>
		public const string aExpertRequisiteID = "ExpertRequisiteID";
		public const string aINN = "INN";
		public const string aBank = "Bank";
		public const string aBIK = "BIK";
		public const string aKPP = "KPP";
		public const string aINNbank = "INNbank";
		public const string aSchet = "Schet";
		public const string aSchetNumber = "SchetNumber";
		public const string pF004Expert = "F004Expert";
		public const string ObjectDescription = "Реквизиты эксперта ЭКМП";
		/// <summary>
		/// Entity name shared by the public constructor and both GetInstance lookups.
		/// </summary>
		public const string _Entity = "IES.EXPERT_REQUISITE";
		#endregion
		#region Constructors
		
		public EXPERT_REQUISITE() : base (_Entity)
		{
		}
		
		protected EXPERT_REQUISITE(string DataName) : base (DataName)
		{
		}
			
		protected EXPERT_REQUISITE(IObjectDescription od, Apartment apartment, object pkValue) : 
				base (od, apartment, pkValue)
		{
		}
				
		/// <summary>
		/// Deserialization constructor for the [Serializable] type; it only forwards the stored
		/// state to the base class.
		/// </summary>
		protected EXPERT_REQUISITE(System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
		}
		
		#endregion
		#region Kernel
		/// <summary>
		/// Ядро для создания объекта, описанного как Запись объекта (ObjectRecord)
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory hooks overridden so that objects built through them are EXPERT_REQUISITE
			// instances; the parameterless one reuses the current DataName.
			return new EXPERT_REQUISITE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_REQUISITE(DataName);
		}

		#endregion	
		#region Fields
			
		public GuidField ExpertRequisiteID 
		{
			// Each getter looks the field up by its constant and casts it; a field of another type
			// under that key would throw InvalidCastException.
			get { return (GuidField)Fields[aExpertRequisiteID]; }
		}
	
		public StringField INN 
		{
			// INN, BIK, KPP and the other values are all StringFields, so any digits are held as
			// text and keep their leading zeros.
			get { return (StringField)Fields[aINN]; }
		}
	
		public StringField Bank 
		{
			get { return (StringField)Fields[aBank]; }
		}
	
		public StringField BIK 
		{
			get { return (StringField)Fields[aBIK]; }
		}
	
		public StringField KPP 
		{
			get { return (StringField)Fields[aKPP]; }
		}
	
		public StringField INNbank 
		{
			get { return (StringField)Fields[aINNbank]; }
		}
	
		public StringField Schet 
		{
			get { return (StringField)Fields[aSchet]; }
		}
	
		public StringField SchetNumber 
		{
			get { return (StringField)Fields[aSchetNumber]; }
		}
	
		#endregion
		#region Relations
			
		/// <summary>
		/// 1:M, Обязательную, Реестр экспертов ЭКМП
		/// </summary>
		public F004_EXPERT F004Expert
		{
			// The getter casts the linked object stored as the field's Value; a null Value casts
			// to null, so callers must check it before use.
			get { return (F004_EXPERT)Fields[pF004Expert].Value; }
			set { Fields[pF004Expert].Value = value; }
		}

		#endregion
		#region GetInstance
			
		/// <summary>
		/// Получить экземпляр, либо новым, либо по первичному ключу
		/// </summary>
		/// <param name="isNew"></param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new EXPERT_REQUISITE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the base class's static GetInstance supplies the object;
			// otherwise the apartment does. Either way the result is cast to EXPERT_REQUISITE.
			if (apartment == null) 
				return (EXPERT_REQUISITE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else
				return (EXPERT_REQUISITE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment"></param>
		/// <returns></returns>
		public static new EXPERT_REQUISITE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) 
				return (EXPERT_REQUISITE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (EXPERT_REQUISITE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion
			
		/// <summary>
		/// StepString wrappers around the same attribute and relation names; with no
		/// CalculateAttribute override here, they are only declared in this class.
		/// </summary>
		public static readonly StepString siaExpertRequisiteID = new StepString(aExpertRequisiteID);
		public static readonly StepString siaINN = new StepString(aINN);
		public static readonly StepString siaBank = new StepString(aBank);
		public static readonly StepString siaBIK = new StepString(aBIK);
		public static readonly StepString siaKPP = new StepString(aKPP);
		public static readonly StepString siaINNbank = new StepString(aINNbank);
		public static readonly StepString siaSchet = new StepString(aSchet);
		public static readonly StepString siaSchetNumber = new StepString(aSchetNumber);
		public static readonly StepString sipF004Expert = new StepString(pF004Expert);
	}
}
