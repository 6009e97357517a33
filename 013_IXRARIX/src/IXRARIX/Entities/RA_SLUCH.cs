/*
 * Maps a treatment case of the IES.RA_SLUCH entity: its own key, two dates, a DS1 string and a
 * SUMP decimal, plus references to SMO, MO, profile, an RA_VICTIM and a SCHET_SLUCH. Every
 * property reads from the IESDataObject Fields collection by one of the name constants, so each
 * constant has to name a field the entity description defines. Objects come from the GetInstance
 * overloads, which route either to a supplied Apartment or to the base lookup. The KernelGetObject
 * overrides create new RA_SLUCH instances for the base.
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
	/// Класс объекта Случаи лечения [Регрессный иск](IES). 
	/// </summary>
	[Serializable]
	public class RA_SLUCH : IESDataObject
	{
		public const string aRaSluchID = "RaSluchID";
		public const string aDATE_1 = "DATE_1";
		public const string aDATE_2 = "DATE_2";
		public const string aDS1 = "DS1";
		public const string aSUMP = "SUMP";
		public const string pSMO_COD = "SMO_COD";
		public const string pMO_COD = "MO_COD";
		public const string pPROFIL = "PROFIL";
		public const string pRaVictim = "RaVictim";
		public const string pSchetSluch = "SchetSluch";
		public const string pMkb = "Mkb";
		
		public const string ObjectDescription = "Случаи лечения";
		public const string _Entity = "IES.RA_SLUCH";

		#region Constructor

		public RA_SLUCH()
			: base("IES.RA_SLUCH")
		{
		}

	    protected RA_SLUCH(string DataName)
            :base(DataName)
        {
        }

		/// <summary>
		/// Constructor for the kernel path: KernelGetObject below passes the description, apartment
		/// and primary key straight through to the base.
		/// </summary>
		protected RA_SLUCH(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected RA_SLUCH(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od,
			Apartment apartment, object pkValue)
		{
			return new RA_SLUCH(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Builds a new object with this object's DataName, for example IES.RA_SLUCH for one made
		/// by the public constructor.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new RA_SLUCH(this.DataName);
		}
		#endregion

		#region Properties

		public GuidField RaSluchID 
		{ 
			get { return (GuidField)Fields[aRaSluchID];}
		}
		public DateTimeField DATE_1 
		{ 
			get { return (DateTimeField)Fields[aDATE_1];}
		}
		public DateTimeField DATE_2 
		{ 
			get { return (DateTimeField)Fields[aDATE_2];}
		}
		public StringField DS1 
		{ 
			get { return (StringField)Fields[aDS1];}
		}
		/// <summary>
		/// SUMP returns the DecimalField itself, so callers read and set the amount through its
		/// Value; the two dates and DS1 work the same way.
		/// </summary>
		public DecimalField SUMP 
		{ 
			get { return (DecimalField)Fields[aSUMP];}
		}
		public F002_SMO SMO_COD 
		{ 
			get { return (F002_SMO)Fields[pSMO_COD].Value; }
			set { Fields[pSMO_COD].Value = value; }
		}
		public F003_MO MO_COD 
		{ 
			get { return (F003_MO)Fields[pMO_COD].Value; }
			set { Fields[pMO_COD].Value = value; }
		}
		public V002_PROFILE PROFIL 
		{ 
			get { return (V002_PROFILE)Fields[pPROFIL].Value; }
			set { Fields[pPROFIL].Value = value; }
		}
		/// <summary>
		/// Reference to an RA_VICTIM, a class that holds a RaSluchs child list.
		/// </summary>
		public RA_VICTIM RaVictim 
		{ 
			get { return (RA_VICTIM)Fields[pRaVictim].Value; }
			set { Fields[pRaVictim].Value = value; }
		}
		public SCHET_SLUCH SchetSluch 
		{ 
			get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}

		
		public static RA_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (RA_SLUCH) GetInstance(_Entity, isNew);
				
			}
			else
			{
				return (RA_SLUCH) apartment.GetInstance(_Entity, isNew);
				
			}
		}

		/// <summary>
		/// C# picks this overload whenever the first argument is not a bool: GetInstance(true) goes
		/// to the isNew overload, while GetInstance(someGuid) converts the Guid to object and lands
		/// here.
		/// </summary>
		public static RA_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (RA_SLUCH) GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (RA_SLUCH) apartment.GetInstance(_Entity, primaryKey);
			}

		}
		#endregion


		#region Step String

		/// <summary>
		/// One static step string per name constant above, Mkb included.
		/// </summary>
		public static readonly StepString siaRaSluchID = new StepString(aRaSluchID);
		public static readonly StepString siaDATE_1 = new StepString(aDATE_1);
		public static readonly StepString siaDATE_2 = new StepString(aDATE_2);
		public static readonly StepString siaDS1 = new StepString(aDS1);
		public static readonly StepString siaSUMP = new StepString(aSUMP);
		public static readonly StepString sipSMO_COD = new StepString(pSMO_COD);
		public static readonly StepString sipMO_COD = new StepString(pMO_COD);
		public static readonly StepString sipPROFIL = new StepString(pPROFIL);
		public static readonly StepString sipRaVictim = new StepString(pRaVictim);
		public static readonly StepString sipSchetSluch = new StepString(pSchetSluch);
		public static readonly StepString sipMkb = new StepString(pMkb);
		#endregion
		
	}
}
