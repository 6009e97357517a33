/*
 * Specializes POLICY under its own entity name, keeping all of POLICY's fields and accessors. It
 * adds validation that requires Number and OmsType, then overrides the outcome for Number when
 * OmsType is one particular classifier entry.
 */
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using System;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	#region ENTITIES
	[Serializable]
	public class TEMP_POLICY : POLICY
	{
		public const string ObjectDescription = "Обрабатываемый полис";
		public const string _Entity = "IES.TEMP_POLICY";

		public TEMP_POLICY() : base(_Entity)
		{
		}

		protected TEMP_POLICY(string DataName) : base(DataName)
		{
		}

		protected TEMP_POLICY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected TEMP_POLICY(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new TEMP_POLICY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new TEMP_POLICY(DataName);
		}

		public static TEMP_POLICY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (TEMP_POLICY)BaseObject.GetInstance(_Entity, isNew);
			return (TEMP_POLICY)apartment.GetInstance(_Entity, isNew);
		}

		public static TEMP_POLICY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (TEMP_POLICY)BaseObject.GetInstance(_Entity, primaryKey);
			return (TEMP_POLICY)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Number and OmsType are added only when the context is a ValidationContext; any other
		/// context gets the base list unchanged.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection required = base.GetRequiredAttributes(context);
			if (context is ValidationContext)
			{
				required.Add(POLICY.siaNumber);
				// Тип полиса
				required.Add(POLICY.sipOmsType);
			}
			return required;
		}

		/// <summary>
		/// Base validation runs first so its errors exist before this method edits them. For the
		/// F008_OMS_TYPE entry with key 2, an empty Number has its error removed, and a filled
		/// Number gets an error saying the fund sets the number, so for that type Number must stay
		/// empty.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection errors = base.InternalValidate(context);
			// The null check keeps EqualsTo from being called on a missing reference; the compared
			// object is fetched from this object's own Apartment.
			if (OmsType != null && OmsType.EqualsTo(Apartment.GetInstance("IES.F008_OMS_TYPE", 2)))
			{
				if (Number.IsNull)
					errors.RemoveErrorMessage(this, aNumber);
				else
					errors[this, POLICY.siaNumber] = "Номер полиса будет установлен фондом.";
			}
			return errors;
		}
	}
	#endregion
}
