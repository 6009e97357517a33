/*
 * Maps a record linking a REGRESSION_ACTION to a RAD_VID_DOC onto the IES.RA_REGACTION_VID_DOC
 * entity of the IESDataObject base. Its key field and both references are read from the base
 * Fields collection, using the string constants below as keys. Instances come from the static
 * GetInstance overloads, which use the given Apartment or, when none is passed, the base lookup.
 * The KernelGetObject overrides return new objects of this concrete class to the base.
 */
using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Класс объекта Вид заявления/иного документа [Регрессный иск](IES). 
	/// </summary>
	[Serializable]
	public class RA_REGACTION_VID_DOC : IESDataObject
	{
		/// <summary>
		/// Keys into Fields: the a prefix marks an own field returned as a typed field object, and
		/// the p prefix marks a reference read and written through that field's Value.
		/// </summary>
		public const string aRaRegactionVidDocID = "RaRegactionVidDocID";
		public const string pRegressionAction = "RegressionAction";
		public const string pRadVidDoc = "RadVidDoc";
		
		public const string ObjectDescription = "Вид заявления/иного документа";
		/// <summary>
		/// Entity name passed to every GetInstance call; it is the same text as the literal in the
		/// parameterless constructor's base call.
		/// </summary>
		public const string _Entity = "IES.RA_REGACTION_VID_DOC";

		#region Constructor

		public RA_REGACTION_VID_DOC()
			: base("IES.RA_REGACTION_VID_DOC")
		{
		}

	    protected RA_REGACTION_VID_DOC(string DataName)
            :base(DataName)
        {
        }

		protected RA_REGACTION_VID_DOC(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected RA_REGACTION_VID_DOC(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			return new RA_REGACTION_VID_DOC(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new RA_REGACTION_VID_DOC(this.DataName);
		}
		#endregion

		#region Properties

		public GuidField RaRegactionVidDocID 
		{ 
			get { return (GuidField)Fields[aRaRegactionVidDocID];}
		}
		public REGRESSION_ACTION RegressionAction 
		{ 
			// A direct cast of the stored value, so a value of any other type throws
			// InvalidCastException.
			get { return (REGRESSION_ACTION)Fields[pRegressionAction].Value; }
			set { Fields[pRegressionAction].Value = value; }
		}
		public RAD_VID_DOC RadVidDoc 
		{ 
			get { return (RAD_VID_DOC)Fields[pRadVidDoc].Value; }
			set { Fields[pRadVidDoc].Value = value; }
		}

		
		/// <summary>
		/// With isNew left at true and no apartment, this becomes the base call
		/// GetInstance(_Entity, true).
		/// </summary>
		public static RA_REGACTION_VID_DOC GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (RA_REGACTION_VID_DOC) GetInstance(_Entity, isNew);
				
			}
			else
			{
				return (RA_REGACTION_VID_DOC) apartment.GetInstance(_Entity, isNew);
				
			}
		}

		public static RA_REGACTION_VID_DOC GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (RA_REGACTION_VID_DOC) GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (RA_REGACTION_VID_DOC) apartment.GetInstance(_Entity, primaryKey);
			}

		}
		#endregion


		#region Step String

		/// <summary>
		/// Each wraps the same name as the matching constant above.
		/// </summary>
		public static readonly StepString siaRaRegactionVidDocID = new StepString(aRaRegactionVidDocID);
		public static readonly StepString sipRegressionAction = new StepString(pRegressionAction);
		public static readonly StepString sipRadVidDoc = new StepString(pRadVidDoc);
		#endregion
		
	}
}
