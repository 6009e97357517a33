/*
 * Describes a stored record of an error found while checking a policy. It holds error text, a
 * timestamp, a Type choice with the values 0 and 1, and links to a PACKED_POLICY_LINK and an
 * EXPERTISE_ERROR. Instances are obtained through GetInstance, with or without an Apartment, and
 * Initialize stamps ErrorDateTime with the time given by LocalConfiguration.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class POLICY_ERROR : IESDataObject
	{
		#region Объявление
		public const string aPolicyErrorID = "PolicyErrorID";
		public const string aAlriToErrorText = "AlriToErrorText";
		public const string aErrorDateTime = "ErrorDateTime";
		public const string chType = "Type";
		public const string pPackedPolicyLink = "PackedPolicyLink";
		public const string pExpertiseError = "ExpertiseError";
		public const string ObjectDescription = "Ошибка при проверке полиса";
		public const string _Entity = "IES.POLICY_ERROR";

		/// <summary>
		/// These are the two values the Type choice field is defined with here.
		/// </summary>
		public static class _Type
		{
			public const System.Int32 _0 = 0;
			public const System.Int32 _1 = 1;
		}

		#endregion

		#region Конструкторы
		/// <summary>
		/// The public constructor binds the object to _Entity, the name GetInstance passes on.
		/// </summary>
		public POLICY_ERROR() : base(_Entity) {}
		protected POLICY_ERROR(String DataName) : base(DataName) {}
		protected POLICY_ERROR(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) {}
		protected POLICY_ERROR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		
		/// <summary>
		/// The factory overrides let the base class create this subclass from a description,
		/// apartment and key, or from DataName.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new POLICY_ERROR(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new POLICY_ERROR(DataName);
		}



		#region Поля
		/// <summary>
		/// Each accessor casts the named Fields entry on every call and keeps no copy.
		/// </summary>
		public GuidField PolicyErrorID { get { return (GuidField)Fields[aPolicyErrorID]; } }
		public StringField AlriToErrorText { get { return (StringField)Fields[aAlriToErrorText]; } }
		public DateTimeField ErrorDateTime { get { return (DateTimeField)Fields[aErrorDateTime]; } }
		public ChoiceField Type { get { return (ChoiceField)Fields[chType]; } }
		#endregion

		#region Свойства связей
		/// <summary>
		/// Both links store the related object directly in the field's Value, so an unset link
		/// reads as null.
		/// </summary>
		public PACKED_POLICY_LINK PackedPolicyLink
		{
			get { return (PACKED_POLICY_LINK)Fields[pPackedPolicyLink].Value; }
			set { Fields[pPackedPolicyLink].Value = value; }
		}
		public EXPERTISE_ERROR ExpertiseError
		{
			get { return (EXPERTISE_ERROR)Fields[pExpertiseError].Value; }
			set { Fields[pExpertiseError].Value = value; }
		}
		#endregion

		#region GetInstance
		/// <summary>
		/// With no apartment the object comes from BaseObject, and otherwise it belongs to the
		/// given apartment.
		/// </summary>
		public static POLICY_ERROR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (POLICY_ERROR)BaseObject.GetInstance(_Entity, isNew);

			return (POLICY_ERROR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A key typed as bool at compile time binds to the overload above.
		/// </summary>
		public static POLICY_ERROR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (POLICY_ERROR)BaseObject.GetInstance(_Entity, primaryKey);

			return (POLICY_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Переопределяемые методы

		/// <summary>
		/// The base initialization runs first, and then ErrorDateTime takes the LocalConfiguration
		/// time, not the local machine clock.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			ErrorDateTime.Value = LocalConfiguration.GetDateTime();
		}

		#endregion



	    /// <summary>
	    /// These paths reuse the name constants so that code building criteria or reporting errors
	    /// can refer to each attribute.
	    /// </summary>
	    public static readonly StepString siaPolicyErrorID = new StepString(aPolicyErrorID);
	    public static readonly StepString siaAlriToErrorText = new StepString(aAlriToErrorText);
	    public static readonly StepString siaErrorDateTime = new StepString(aErrorDateTime);
	    public static readonly StepString sichType = new StepString(chType);
	    public static readonly StepString sipPackedPolicyLink = new StepString(pPackedPolicyLink);
	    public static readonly StepString sipExpertiseError = new StepString(pExpertiseError);
	}
}
