/*
 * Holds a complaint declarant with only an integer ID and a Name. EXPERTISE_COMPLAINT refers to it
 * through its ExpertiseComplaintDeclarant property. Access and creation follow the same pattern as
 * the other entities here: Fields lookups by key constant, and GetInstance through an Apartment or
 * BaseObject.
 */
using System;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	[Serializable]
	public class EXPERTISE_COMPLAINT_DECLARANT : IESDataObject
	{
	#region Constants
		/// <summary>
		/// The two Fields keys; they must match the field names exactly.
		/// </summary>
		public const string aID					= "ID";
		public const string aName				= "Name";
		public const string ObjectDescription	= "Заявитель";
		public const string _Entity				= "IES.EXPERTISE_COMPLAINT_DECLARANT";

		// Поля объекта
		public readonly static StepString siaID			= new StepString(aID);
		public readonly static StepString siaName		= new StepString(aName);
	#endregion

	#region Constructors
		public EXPERTISE_COMPLAINT_DECLARANT(): base(_Entity)
		{
		}
		
		protected EXPERTISE_COMPLAINT_DECLARANT(string DataName): base(DataName)
		{
		}

		protected EXPERTISE_COMPLAINT_DECLARANT(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected EXPERTISE_COMPLAINT_DECLARANT(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
		/// <summary>
		/// Returns the concrete type, so objects built through this override can be cast to
		/// EXPERTISE_COMPLAINT_DECLARANT.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new EXPERTISE_COMPLAINT_DECLARANT(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new EXPERTISE_COMPLAINT_DECLARANT(DataName);
		}
	#endregion

	#region Properties
		/// <summary>
		/// An IntField, whereas the other entities here use a GuidField for their identifier.
		/// </summary>
		public IntField ID					=>	(IntField)this.Fields[aID];

		public StringField Name				=>	(StringField)this.Fields[aName];

	#endregion

	#region Methods

		public static EXPERTISE_COMPLAINT_DECLARANT GetInstance(bool isNew=true, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_COMPLAINT_DECLARANT)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (EXPERTISE_COMPLAINT_DECLARANT)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Given the int ID, an int argument binds to this object overload because it cannot
		/// convert to bool, so it is boxed and passed on as the key.
		/// </summary>
		public static EXPERTISE_COMPLAINT_DECLARANT GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_COMPLAINT_DECLARANT)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (EXPERTISE_COMPLAINT_DECLARANT)apartment.GetInstance(_Entity, primaryKey);
		}
	#endregion
	}
}
