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
	/// Причины неполного объема
	/// </summary>
	[Serializable]
	public class USL_NPL_TYPE : IESDataObject
	{
		/// <summary>
		/// Field-name keys; they must match the entity description exactly, including case.
		/// </summary>
		public const string aCode = "Code";
		public const string aName = "Name";
		
		public const string ObjectDescription = "Причины неполного объема";
		/// <summary>
		/// Entity name shared with the parameterless constructor and used for factory lookup.
		/// </summary>
		public const string _Entity = "IES.USL_NPL_TYPE";

		/// <summary>
		/// Создание объкта
		/// </summary>
		public USL_NPL_TYPE() : base("IES.USL_NPL_TYPE")   {    }


		/// <summary>
		/// Создание объекта
		/// </summary>
		/// <param name="DataName"></param>
		protected USL_NPL_TYPE(string DataName) : base(DataName) {  }


		/// <summary>
		/// Создание объкта для списка
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected USL_NPL_TYPE(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)  {    }


		/// <summary>
		/// Создание объекта дессериализацией
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected USL_NPL_TYPE(SerializationInfo info, StreamingContext context): base(info, context)   {   }

		/// <summary>
		/// Создать объект - для списков
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Typed instance for list loading; without this override, rows would not be
			// USL_NPL_TYPE.
			return new USL_NPL_TYPE(od, apartment, pkValue);
		}


		/// <summary>
		/// Создать объект
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new USL_NPL_TYPE(DataName);
		}


		/// <summary>
		/// Code is read as an integer field; the cast fails if the description declares another
		/// type.
		/// </summary>
		public IntField Code { get { return (IntField)Fields[aCode]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }


public static USL_NPL_TYPE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
{
	// A null apartment uses the global factory; otherwise creation goes through the given
	// apartment.
	if (apartment is null)
		return (USL_NPL_TYPE)(BaseObject.GetInstance(_Entity, isNew));
	else
		return (USL_NPL_TYPE)(apartment.GetInstance(_Entity, isNew));
}
	
/// <summary>
/// A bool argument binds to the isNew overload instead, so keys must not be passed as bool.
/// </summary>
public static USL_NPL_TYPE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
{
	if (apartment is null)
		return (USL_NPL_TYPE)(BaseObject.GetInstance(_Entity, primaryKey));
	else
		return (USL_NPL_TYPE)(apartment.GetInstance(_Entity, primaryKey));
}
	/// <summary>
	/// These mirror the aCode and aName constants.
	/// </summary>
	public static readonly StepString siaCode = new StepString("Code");
	public static readonly StepString siaName = new StepString("Name");
}
}
