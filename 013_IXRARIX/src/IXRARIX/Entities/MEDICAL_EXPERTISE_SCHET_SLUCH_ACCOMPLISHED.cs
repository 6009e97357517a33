/*
 * A data object for the entity of selected accomplished cases. It holds string constants that name
 * its ID attribute, its references and list, its description and its entity name.
 */
using System;
using System.Data.Common;
using RaldaVia.Entities;
using RaldaVia.Common;
using System.Xml.Serialization;
using System.Data.Entity;
using GEst.Expression;
using System.Data.Entity.Core.Objects;
using RaldaVia.Exceptions;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Infrastructure;

namespace IXRARIX.Entities
{
	[Serializable]
	public class MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED : IESDataObject
	{
		/// <summary>
		/// The public constructor binds the object to the description named by _Entity. The
		/// protected one passes a given description, apartment and key value to the base.
		/// </summary>
		public MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED() : base(_Entity) { }
		protected MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		#region Attributes

		public const string aMedicalExpertiseSchetSluchAccomplishedID = "MedicalExpertiseSchetSluchAccomplishedID";
				
				
		#endregion

		#region Properties

		/// <summary>
		/// The p-constants name the references to the accomplished case, expertise, request and SMO
		/// act item.
		/// </summary>
		public const string pSchetSluchAccomplished = "SchetSluchAccomplished";
				
		public const string pMedicalExpertise = "MedicalExpertise";
				
		public const string pMedicalRequest = "MedicalRequest";
				
		public const string pSmoActItem = "SmoActItem";
						
		#endregion

		#region Lists

		/// <summary>
		/// Names the list of medical expertise items linked to this record.
		/// </summary>
		public const string lMedicalExpertiseItem = "MedicalExpertiseItem";
				
		#endregion

		#region Operations

		public const string ObjectDescription = "Отобранные законченные случаи";
		/// <summary>
		/// Used by the parameterless constructor to find the entity's description.
		/// </summary>
		public const string _Entity = "IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED";
		#endregion
	}
}
