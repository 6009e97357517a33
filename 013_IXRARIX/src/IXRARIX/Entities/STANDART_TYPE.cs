/*
 * Gives typed access to the "IES.STANDART_TYPE" entity: a Guid key, two string fields, one choice
 * field and a reference to a V006_MEDICAL_TERMS object. Each property resolves its field by name
 * through the inherited Fields collection. The static GetInstance overloads get instances from
 * BaseObject or from a given apartment, and KernelGetObject lets the base class create more of
 * them. The nested _StantartClass holds two integer constants.
 */
using System;
using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using GEst;
using GEst.Common.Collections;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Норматив
	/// </summary>
	[Serializable]
	public class STANDART_TYPE : IESDataObject
	{
		/// <summary>
		/// The name must match the key field in Fields exactly, since StandartTypeID casts that
		/// lookup to GuidField.
		/// </summary>
		public const string aStandartTypeID = "StandartTypeID";
		public const string aName = "Name";
		public const string aDescr = "Descr";
		/// <summary>
		/// Backs the ChoiceField property. The ch prefix marks the one constant whose field is cast
		/// to ChoiceField.
		/// </summary>
		public const string chStantartClass = "StantartClass";
		/// <summary>
		/// This field is read through its Value and cast to V006_MEDICAL_TERMS, so it holds an
		/// object rather than a scalar.
		/// </summary>
		public const string pMedicalTerms = "MedicalTerms";
		
		public const string ObjectDescription = "Норматив";
		/// <summary>
		/// Must equal the literal in the public constructor; GetInstance passes it to select the
		/// entity.
		/// </summary>
		public const string _Entity = "IES.STANDART_TYPE";

		/// <summary>
		/// Создание объкта
		/// </summary>
		public STANDART_TYPE() : base("IES.STANDART_TYPE")   {    }


		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="DataName"></param>
		protected STANDART_TYPE(string DataName) : base(DataName) {  }


		/// <summary>
		/// Создание объкта для списка
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected STANDART_TYPE(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)  {    }


		/// <summary>
		/// Создание объекта дессериализацией
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected STANDART_TYPE(SerializationInfo info, StreamingContext context): base(info, context)   {   }

		/// <summary>
		/// Создать объект - для списков
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Used by the base class to create an instance tied to a description, an apartment and
			// a key.
			return new STANDART_TYPE(od, apartment, pkValue);
		}


		/// <summary>
		/// Создать объект
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Uses this instance's DataName, so a subclass constructed with another name keeps
			// that name here.
			return new STANDART_TYPE(DataName);
		}


		public GuidField StandartTypeID { get { return (GuidField)Fields[aStandartTypeID]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public StringField Descr { get { return (StringField)Fields[aDescr]; } }
		/// <summary>
		/// Returns the ChoiceField itself; nothing in this class limits its value to the
		/// _StantartClass constants.
		/// </summary>
		public ChoiceField StantartClass { get { return (ChoiceField)Fields[chStantartClass]; } }
		/// <summary>
		/// A null Value yields null, and a Value of another type throws InvalidCastException. The
		/// setter writes straight to Value.
		/// </summary>
		public V006_MEDICAL_TERMS MedicalTerms { get { return (V006_MEDICAL_TERMS)(Fields[pMedicalTerms].Value); }
			set { Fields[pMedicalTerms].Value = value; } }


/// <summary>
/// With no arguments this overload wins and passes isNew as true.
/// </summary>
public static STANDART_TYPE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
{
	// A null apartment sends the request to BaseObject by entity name, otherwise to the apartment.
	// An object of another type throws on the cast.
	if (apartment is null)
		return (STANDART_TYPE)(BaseObject.GetInstance(_Entity, isNew));
	else
		return (STANDART_TYPE)(apartment.GetInstance(_Entity, isNew));
}
	
public static STANDART_TYPE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
{
	// Uses the same routing as above, but by primary key.
	if (apartment is null)
		return (STANDART_TYPE)(BaseObject.GetInstance(_Entity, primaryKey));
	else
		return (STANDART_TYPE)(apartment.GetInstance(_Entity, primaryKey));
}
	/// <summary>
	/// These repeat the constant names in order, so keep both sets in step.
	/// </summary>
	public static readonly StepString siaStandartTypeID = new StepString("StandartTypeID");
	public static readonly StepString siaName = new StepString("Name");
	public static readonly StepString siaDescr = new StepString("Descr");
	public static readonly StepString sichStantartClass = new StepString("StantartClass");
	public static readonly StepString sipMedicalTerms = new StepString("MedicalTerms");
	#region class _StantartClass
	/// <summary>
	/// Groups the integer constants 0 and 1 under the choice field's name.
	/// </summary>
	public static class _StantartClass
	{
		public const int _0 = 0;
		public const int _1 = 1;
	}
	#endregion
}
}
