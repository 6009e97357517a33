/*
 * Records one reason for a diagnosis mismatch: its own Guid key, the VARIANCE string field and a
 * reference to a DISSECT object. Values sit in the base Fields collection under the name
 * constants. The Dissect property unwraps and casts the field's Value, and its setter stores the
 * object back. The GetInstance overloads create or load instances, optionally inside an Apartment,
 * and the KernelGetObject overrides let the base class build this concrete type.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using RaldaVia;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using System.Xml.Serialization;

namespace IXRARIX.Entities
{
	/// <summary> Объект  - Сведения о причинах расхождения диагнозов
	/// </summary>
	[Serializable]
	public class VARIANCE_REASON : IESDataObject
	{
		public const string aVarianceReasonID = "VarianceReasonID";
		public static readonly StepString siaVarianceReasonID = new StepString(aVarianceReasonID);
			
		public const string aVARIANCE = "VARIANCE";
		public static readonly StepString siaVARIANCE = new StepString(aVARIANCE);
			
		public const string pDissect = "Dissect";
		public static readonly StepString sipDissect = new StepString(pDissect);
			
		public const string ObjectDescription = "Сведения о причинах расхождения диагнозов";
		public const string _Entity = "IES.VARIANCE_REASON";
	
		public VARIANCE_REASON() :base("IES.VARIANCE_REASON")
		{ }

		protected VARIANCE_REASON(string DataName) :base(DataName)
		{ }

		protected VARIANCE_REASON(IObjectDescription od, Apartment apartment, object pkValue) :base(od, apartment, pkValue)
		{ }

		protected VARIANCE_REASON(SerializationInfo info, StreamingContext context) :base(info, context)
		{ }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Called by the base class to produce a VARIANCE_REASON bound to a description,
			// apartment and primary key.
			return new VARIANCE_REASON(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new VARIANCE_REASON(DataName);
		}
		
		#region свойства

		/// <summary>Идентификатор записи (Uid)</summary>
		public GuidField VarianceReasonID 
		{ 
			get { return (GuidField)Fields[aVarianceReasonID]; }
		}
		/// <summary>Идентификатор СП с расхождением диагнозов (Char(36))</summary>
		public StringField VARIANCE 
		{ 
			get { return (StringField)Fields[aVARIANCE]; }
		}
		/// <summary>Расхождение диагнозов</summary>
		public DISSECT Dissect 
		{ 
			// A null Value casts to null, so a reason with no linked dissect reads as null.
			// Assigning stores the object, or null, into the field's Value.
			get { return (DISSECT)Fields[pDissect].Value; }
			set { Fields[pDissect].Value = value; }
		}
		#endregion  свойства

		#region GetInstance
		public static VARIANCE_REASON GetInstance(
			bool isNew = true,Apartment apartment = null
			) 
		{			
			// A null apartment means the static BaseObject.GetInstance is used; isNew is passed on
			// unchanged.
			if (apartment == null) return (VARIANCE_REASON)BaseObject.GetInstance(_Entity, isNew);
			else return (VARIANCE_REASON)apartment.GetInstance(_Entity, isNew);
		}

		public static VARIANCE_REASON GetInstance(
			object primaryKey, Apartment apartment = null)
		{
			// A bool key would bind to the overload above, not to this one.
			if (apartment == null) return (VARIANCE_REASON)BaseObject.GetInstance(_Entity, primaryKey);
			else return (VARIANCE_REASON)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
	}
		
}
