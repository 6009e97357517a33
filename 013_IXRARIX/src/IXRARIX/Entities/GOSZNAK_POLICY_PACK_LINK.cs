/*
 * Represents a record of IES.GOSZNAK_POLICY_PACK_LINK, which joins one GOSZNAK_MESSAGE_PACK to one
 * POLICY_PACK. It carries its own Guid identifier plus two reference entries read and assigned
 * through their Value. The static GetInstance overloads create or load such records through an
 * Apartment or BaseObject and cast the result to this type.
 */
namespace IXRARIX.Entities
{
	using GEst;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using System.Runtime.Serialization;
	using RaldaVia.Entities;

    [Serializable]
    public class GOSZNAK_POLICY_PACK_LINK : IESDataObject
    {
		#region Entity

		public const string aGosznakPolicyPackLinkID = "GosznakPolicyPackLinkID";
		public const string pGosznakMessagePack = "GosznakMessagePack";
		public const string pPolicyPack = "PolicyPack";
		/// <summary>
		/// Description text for the entity; no member here reads it.
		/// </summary>
		public const string ObjectDescription = "Связь пакета полисов и пакета сообщений в ГосЗнак";

		/// <summary>
		/// Entity name for GetInstance; it must stay equal to the literal in the public
		/// constructor.
		/// </summary>
		public const string _Entity = "IES.GOSZNAK_POLICY_PACK_LINK";

		public GOSZNAK_POLICY_PACK_LINK() : base("IES.GOSZNAK_POLICY_PACK_LINK") { }
		protected GOSZNAK_POLICY_PACK_LINK(string DataName) : base(DataName) { }
		protected GOSZNAK_POLICY_PACK_LINK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected GOSZNAK_POLICY_PACK_LINK(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Both overrides return this concrete class, so objects built through them pass the casts
		/// in GetInstance.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new GOSZNAK_POLICY_PACK_LINK(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new GOSZNAK_POLICY_PACK_LINK(this.DataName);
		}

		public GuidField GosznakPolicyPackLinkID { get { return (GuidField)this.Fields[aGosznakPolicyPackLinkID]; } }
		/// <summary>
		/// Reading returns the linked pack object held in the entry's Value, and assigning replaces
		/// that link.
		/// </summary>
		public GOSZNAK_MESSAGE_PACK GosznakMessagePack { get { return (GOSZNAK_MESSAGE_PACK)this.Fields[pGosznakMessagePack].Value; } set { this.Fields[pGosznakMessagePack].Value = value; } }
		public POLICY_PACK PolicyPack { get { return (POLICY_PACK)this.Fields[pPolicyPack].Value; } set { this.Fields[pPolicyPack].Value = value; } }

		/// <summary>
		/// StepString copies with the same text as the three name constants.
		/// </summary>
		public static readonly StepString siaGosznakPolicyPackLinkID = new StepString("GosznakPolicyPackLinkID");
		public static readonly StepString sipGosznakMessagePack = new StepString("GosznakMessagePack");
		public static readonly StepString sipPolicyPack = new StepString("PolicyPack");

		#endregion

		/// <summary>
		/// Without an apartment this goes to BaseObject.GetInstance, otherwise to the apartment.
		/// The result is cast, so an object of another type throws.
		/// </summary>
		public static GOSZNAK_POLICY_PACK_LINK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (GOSZNAK_POLICY_PACK_LINK)BaseObject.GetInstance(_Entity, isNew);
			return (GOSZNAK_POLICY_PACK_LINK)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key with the same routing; a Guid argument binds here because it does
		/// not convert to bool.
		/// </summary>
		public static GOSZNAK_POLICY_PACK_LINK GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (GOSZNAK_POLICY_PACK_LINK)BaseObject.GetInstance(_Entity, primaryKey);
			return (GOSZNAK_POLICY_PACK_LINK)apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
