/*
 * Represents a victim in a regression action, the IES.RA_VICTIM entity. It holds name, birth date,
 * policy series and number, ENP and a comment as typed fields, references to a REGRESSION_ACTION
 * and an INSURED, and a RaSluchs child list. All of these are read through the base Fields
 * collection by the name constants. InitializeFromInsured copies the person and policy values from
 * an INSURED and then sets the Insured reference. The GetInstance overloads obtain instances from
 * an Apartment or from the base lookup.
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
	/// Класс объекта Потерпевший [Регрессный иск](IES). 
	/// </summary>
	[Serializable]
	public class RA_VICTIM : IESDataObject
	{
		public const string aRaVictimID = "RaVictimID";
		public const string aFAM_POST = "FAM_POST";
		public const string aNAME_POST = "NAME_POST";
		public const string aOT_POST = "OT_POST";
		public const string aDATE_ROZH_POST = "DATE_ROZH_POST";
		public const string aSPOLIS = "SPOLIS";
		public const string aNPOLIS = "NPOLIS";
		public const string aENP = "ENP";
		public const string aComment = "Comment";
		public const string pRegressionAction = "RegressionAction";
		public const string pInsured = "Insured";
		/// <summary>
		/// The c prefix marks a child collection, returned as a ChildList rather than through
		/// Value.
		/// </summary>
		public const string cRaSluchs = "RaSluchs";
		
		public const string ObjectDescription = "Потерпевший";
		public const string _Entity = "IES.RA_VICTIM";
		/// <summary>
		/// ClassGUID holds the entity name text, not a GUID value.
		/// </summary>
		public const string ClassGUID = _Entity;

		#region Constructor

		public RA_VICTIM()
			: base("IES.RA_VICTIM")
		{
		}

	    protected RA_VICTIM(string DataName)
            :base(DataName)
        {
        }

		protected RA_VICTIM(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected RA_VICTIM(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			return new RA_VICTIM(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new RA_VICTIM(this.DataName);
		}
		#endregion

		#region Properties

		public GuidField RaVictimID 
		{ 
			get { return (GuidField)Fields[aRaVictimID];}
		}
		public StringField FAM_POST 
		{ 
			get { return (StringField)Fields[aFAM_POST];}
		}
		public StringField NAME_POST 
		{ 
			get { return (StringField)Fields[aNAME_POST];}
		}
		public StringField OT_POST 
		{ 
			get { return (StringField)Fields[aOT_POST];}
		}
		public DateTimeField DATE_ROZH_POST 
		{ 
			get { return (DateTimeField)Fields[aDATE_ROZH_POST];}
		}
		public StringField SPOLIS 
		{ 
			get { return (StringField)Fields[aSPOLIS];}
		}
		public StringField NPOLIS 
		{ 
			get { return (StringField)Fields[aNPOLIS];}
		}
		public StringField ENP 
		{ 
			get { return (StringField)Fields[aENP];}
		}
		public StringField Comment 
		{ 
			get { return (StringField)Fields[aComment];}
		}
		public REGRESSION_ACTION RegressionAction 
		{ 
			get { return (REGRESSION_ACTION)Fields[pRegressionAction].Value; }
			set { Fields[pRegressionAction].Value = value; }
		}
		public INSURED Insured 
		{ 
			get { return (INSURED)Fields[pInsured].Value; }
			set { Fields[pInsured].Value = value; }
		}
		/// <summary>
		/// Read-only: the list object comes from Fields, and with no setter, members are changed
		/// through the list rather than by replacing it.
		/// </summary>
		public ChildList RaSluchs
		{
			get { return (ChildList) Fields[cRaSluchs];}
		}

		
		/// <summary>
		/// A supplied apartment provides the object itself; otherwise the base static GetInstance
		/// gets the same entity name and flag.
		/// </summary>
		public static RA_VICTIM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (RA_VICTIM) GetInstance(_Entity, isNew);
				
			}
			else
			{
				return (RA_VICTIM) apartment.GetInstance(_Entity, isNew);
				
			}
		}

		public static RA_VICTIM GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (RA_VICTIM) GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (RA_VICTIM) apartment.GetInstance(_Entity, primaryKey);
			}

		}
		#endregion

		#region initialize
		/// <summary>
		/// Copies names, birth date and ENP straight from ins, so ins and its LastName, FirstName,
		/// Patronymic, Birthday and ENP fields must be non-null, or a NullReferenceException is
		/// thrown partway through the copy.
		/// </summary>
		public void InitializeFromInsured(INSURED ins)
		{
			FAM_POST.Value = ins.LastName.Value;
			NAME_POST.Value = ins.FirstName.Value;
			OT_POST.Value = ins.Patronymic.Value;
			DATE_ROZH_POST.Value = ins.Birthday.Value;
			// The ?. chain yields null when there is no ActualInsuredPolicy or it has no Policy,
			// so series and number are then set to null instead of failing; Series and Number
			// themselves are not null-checked.
			SPOLIS.Value = ins.ActualInsuredPolicy?.Policy?.Series.Value;
			NPOLIS.Value = ins.ActualInsuredPolicy?.Policy?.Number.Value;
			ENP.Value = ins.ENP.Value;
			// Runs last, after the copied fields, and stores the result of GetTheSame on ins
			// rather than ins itself.
			Insured = ins.GetTheSame<INSURED>();
		}
		#endregion

		#region Step String

		/// <summary>
		/// One step string per name constant, covering own fields, references and the child list.
		/// </summary>
		public static readonly StepString siaRaVictimID = new StepString(aRaVictimID);
		public static readonly StepString siaFAM_POST = new StepString(aFAM_POST);
		public static readonly StepString siaNAME_POST = new StepString(aNAME_POST);
		public static readonly StepString siaOT_POST = new StepString(aOT_POST);
		public static readonly StepString siaDATE_ROZH_POST = new StepString(aDATE_ROZH_POST);
		public static readonly StepString siaSPOLIS = new StepString(aSPOLIS);
		public static readonly StepString siaNPOLIS = new StepString(aNPOLIS);
		public static readonly StepString siaENP = new StepString(aENP);
		public static readonly StepString siaComment = new StepString(aComment);
		public static readonly StepString sipRegressionAction = new StepString(pRegressionAction);
		public static readonly StepString sipInsured = new StepString(pInsured);
		public static readonly StepString sicRaSluchs = new StepString(cRaSluchs);
		#endregion
		
	}
}
