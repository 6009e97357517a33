/*
 * Represents one record of IES.F020_SMO as typed accessors over the base Fields collection: a Guid
 * key, string identifiers, names, manager name parts and contact details, several date fields and
 * the Actual flag. Records are created or loaded with the GetInstance overloads, globally or in an
 * Apartment, and KernelGetObject makes the base build F020_SMO objects. It declares no choice
 * fields or linked entities. Unlike F018_BANK_PAY_ORG, it does not override Initialize, so Actual
 * gets no default from this class.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using Newtonsoft.Json;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class F020_SMO : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Field-name constants used as Fields keys. All carry the a prefix because every field
		/// here is a plain value field.
		/// </summary>
		public const string aF020SmoID = "F020SmoID";
		public const string aSmocod = "Smocod";
		public const string aOGRN = "OGRN";
		public const string aKPP = "KPP";
		public const string aFullSmoName = "FullSmoName";
		public const string aShortSmoName = "ShortSmoName";
		public const string aAddr_F = "Addr_F";
		public const string aFam_Ruk = "Fam_Ruk";
		public const string aIm_Ruk = "Im_Ruk";
		public const string aOt_Ruk = "Ot_Ruk";
		public const string aPhone = "Phone";
		public const string aFax = "Fax";
		public const string aHotline_Phone = "Hotline_Phone";
		public const string aEmail = "Email";
		public const string aN_Doc = "N_Doc";
		public const string aD_Start = "D_Start";
		public const string aDate_E = "Date_E";
		public const string aD_Begin = "D_Begin";
		public const string aD_End = "D_End";
		public const string aActual = "Actual";
		public const string aDate_edit_actual = "Date_edit_actual";
		public const string aDate_Load = "Date_Load";
		public const string ObjectDescription = "F020 Единый справочник СМО";
		public const string _Entity = @"IES.F020_SMO";

		public F020_SMO()
			: base(_Entity)
		{
		}

		protected F020_SMO(string DataName)
			: base(DataName)
		{
		}

		protected F020_SMO(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Forwards deserialization data unchanged to the base constructor.
		/// </summary>
		protected F020_SMO(System.Runtime.Serialization.SerializationInfo info, StreamingContext context):
		 base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Returns a new F020_SMO for the given description, apartment and key, so objects made
			// through this hook pass the casts in GetInstance.
			return new F020_SMO(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Uses this object's DataName, not _Entity, so the copy keeps whatever entity name the
			// source was built with.
			return new F020_SMO(this.DataName);
		}

		public GuidField F020SmoID
		{
			get
			{
				// The cast fails with InvalidCastException if the entity defines this field with
				// another type.
				return (GuidField)this.Fields[aF020SmoID];
			}
		}

		public StringField Smocod
		{
			get
			{
				return (StringField)this.Fields[aSmocod];
			}
		}

		public StringField OGRN
		{
			get
			{
				return (StringField)this.Fields[aOGRN];
			}
		}

		public StringField KPP
		{
			get
			{
				return (StringField)this.Fields[aKPP];
			}
		}

		public StringField FullSmoName
		{
			get
			{
				return (StringField)this.Fields[aFullSmoName];
			}
		}

		public StringField ShortSmoName
		{
			get
			{
				return (StringField)this.Fields[aShortSmoName];
			}
		}

		public StringField Addr_F
		{
			get
			{
				return (StringField)this.Fields[aAddr_F];
			}
		}

		/// <summary>
		/// Fam_Ruk, Im_Ruk and Ot_Ruk are three separate string fields; nothing here joins them
		/// into one value.
		/// </summary>
		public StringField Fam_Ruk
		{
			get
			{
				return (StringField)this.Fields[aFam_Ruk];
			}
		}

		public StringField Im_Ruk
		{
			get
			{
				return (StringField)this.Fields[aIm_Ruk];
			}
		}

		public StringField Ot_Ruk
		{
			get
			{
				return (StringField)this.Fields[aOt_Ruk];
			}
		}

		public StringField Phone
		{
			get
			{
				return (StringField)this.Fields[aPhone];
			}
		}

		public StringField Fax
		{
			get
			{
				return (StringField)this.Fields[aFax];
			}
		}

		public StringField Hotline_Phone
		{
			get
			{
				return (StringField)this.Fields[aHotline_Phone];
			}
		}

		public StringField Email
		{
			get
			{
				return (StringField)this.Fields[aEmail];
			}
		}

		public StringField N_Doc
		{
			get
			{
				return (StringField)this.Fields[aN_Doc];
			}
		}

		/// <summary>
		/// This accessor, the next three, and Date_edit_actual and Date_Load are independent
		/// DateTimeFields. The class checks no ordering between any of them.
		/// </summary>
		public DateTimeField D_Start
		{
			get
			{
				return (DateTimeField)this.Fields[aD_Start];
			}
		}

		public DateTimeField Date_E
		{
			get
			{
				return (DateTimeField)this.Fields[aDate_E];
			}
		}

		public DateTimeField D_Begin
		{
			get
			{
				return (DateTimeField)this.Fields[aD_Begin];
			}
		}

		public DateTimeField D_End
		{
			get
			{
				return (DateTimeField)this.Fields[aD_End];
			}
		}

		/// <summary>
		/// Boolean field; this class sets no default for it.
		/// </summary>
		public BoolField Actual
		{
			get
			{
				return (BoolField)this.Fields[aActual];
			}
		}

		public DateTimeField Date_edit_actual
		{
			get
			{
				return (DateTimeField)this.Fields[aDate_edit_actual];
			}
		}

		public DateTimeField Date_Load
		{
			get
			{
				return (DateTimeField)this.Fields[aDate_Load];
			}
		}

		/// <summary>
		/// GetInstance() binds here with isNew true. With apartment null the call goes to
		/// BaseObject.GetInstance("IES.F020_SMO", true); otherwise it goes to
		/// apartment.GetInstance.
		/// </summary>
		public static F020_SMO GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (F020_SMO)BaseObject.GetInstance(_Entity, isNew);
			
			return (F020_SMO)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Because primaryKey is typed object, any non-bool key such as a Guid binds here, while a
		/// bare bool would pick the overload above.
		/// </summary>
		public static F020_SMO GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (F020_SMO)BaseObject.GetInstance(_Entity, primaryKey);

			return (F020_SMO)apartment.GetInstance(_Entity, primaryKey);
		}

		
		/// <summary>
		/// These repeat the field names as string literals rather than using the constants, so a
		/// renamed field must be changed in both lists.
		/// </summary>
		public static readonly StepString siaF020SmoID = new StepString("F020SmoID");
		public static readonly StepString siaSmocod = new StepString("Smocod");
		public static readonly StepString siaOGRN = new StepString("OGRN");
		public static readonly StepString siaKPP = new StepString("KPP");
		public static readonly StepString siaFullSmoName = new StepString("FullSmoName");
		public static readonly StepString siaShortSmoName = new StepString("ShortSmoName");
		public static readonly StepString siaAddr_F = new StepString("Addr_F");
		public static readonly StepString siaFam_Ruk = new StepString("Fam_Ruk");
		public static readonly StepString siaIm_Ruk = new StepString("Im_Ruk");
		public static readonly StepString siaOt_Ruk = new StepString("Ot_Ruk");
		public static readonly StepString siaPhone = new StepString("Phone");
		public static readonly StepString siaFax = new StepString("Fax");
		public static readonly StepString siaHotline_Phone = new StepString("Hotline_Phone");
		public static readonly StepString siaEmail = new StepString("Email");
		public static readonly StepString siaN_Doc = new StepString("N_Doc");
		public static readonly StepString siaD_Start = new StepString("D_Start");
		public static readonly StepString siaDate_E = new StepString("Date_E");
		public static readonly StepString siaD_Begin = new StepString("D_Begin");
		public static readonly StepString siaD_End = new StepString("D_End");
		public static readonly StepString siaActual = new StepString("Actual");
		public static readonly StepString siaDate_edit_actual = new StepString("Date_edit_actual");
		public static readonly StepString siaDate_Load = new StepString("Date_Load");

		
	}

	
}
