using System;
using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using GEst;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Социальный статус
	/// </summary>
	[Serializable]
	public class SOCIAL_STATUS : IESDataObject
	{
		/// <summary>
		/// Attribute-name constants are the keys into Fields; each must match a field name in the
		/// entity description, or the typed getters below fail at lookup.
		/// </summary>
		public const string aSocialStatusID = "SocialStatusID";
		public const string aStatusName = "StatusName";
		
		public const string ObjectDescription = "Социальный статус";
		/// <summary>
		/// Entity name used by both GetInstance overloads; it must equal the string passed to the
		/// parameterless constructor.
		/// </summary>
		public const string _Entity = "IES.SOCIAL_STATUS";

		/// <summary>
		/// Создание объкта
		/// </summary>
		public SOCIAL_STATUS() : base("IES.SOCIAL_STATUS")   {    }


		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="DataName"></param>
		protected SOCIAL_STATUS(string DataName) : base(DataName) {  }


		/// <summary>
		/// Создание объкта для списка
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected SOCIAL_STATUS(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)  {    }


		/// <summary>
		/// Создание объекта дессериализацией
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected SOCIAL_STATUS(SerializationInfo info, StreamingContext context): base(info, context)   {   }

		/// <summary>
		/// Создать объект - для списков
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Returns this concrete type so list loading yields SOCIAL_STATUS instances rather
			// than the base type.
			return new SOCIAL_STATUS(od, apartment, pkValue);
		}


		/// <summary>
		/// Создать объект
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new SOCIAL_STATUS(DataName);
		}


		/// <summary>
		/// The cast assumes the described field type is an integer field; a different type there
		/// throws InvalidCastException on access.
		/// </summary>
		public IntField SocialStatusID { get { return (IntField)Fields[aSocialStatusID]; } }
		public StringField StatusName { get { return (StringField)Fields[aStatusName]; } }


public static SOCIAL_STATUS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
{
	// With no apartment given, lookup goes through the global BaseObject; otherwise the given
	// apartment creates or finds the object.
	if (apartment is null)
		return (SOCIAL_STATUS)(BaseObject.GetInstance(_Entity, isNew));
	else
		return (SOCIAL_STATUS)(apartment.GetInstance(_Entity, isNew));
}
	
/// <summary>
/// The key is passed untyped; a call with a bool picks the other overload, because bool matches it
/// more exactly than object.
/// </summary>
public static SOCIAL_STATUS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
{
	if (apartment is null)
		return (SOCIAL_STATUS)(BaseObject.GetInstance(_Entity, primaryKey));
	else
		return (SOCIAL_STATUS)(apartment.GetInstance(_Entity, primaryKey));
}
	/// <summary>
	/// Step strings carry the same names as the constants above and must stay in step with them.
	/// </summary>
	public static readonly StepString siaSocialStatusID = new StepString("SocialStatusID");
	public static readonly StepString siaStatusName = new StepString("StatusName");
}
}
