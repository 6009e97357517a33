/*
 * Wraps one record of the IES.F017_BILL_TYPES entity in typed accessors over the base object's
 * Fields collection. Each property looks up its field by a name constant and casts it to a GEst
 * field type. The static GetInstance overloads create or load a record, either globally or inside
 * a given Apartment. The KernelGetObject overrides make the base produce F017_BILL_TYPES objects.
 * The StepString fields repeat the same names as StepString objects, and _OrgType lists the
 * integer values of the OrgType choice.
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
	public class F017_BILL_TYPES : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Field-name constants: each must equal a key in Fields, because every property indexes
		/// Fields with it. The a prefix marks plain fields and ch marks the choice field.
		/// </summary>
		public const string aF017BillTypesID = "F017BillTypesID";
		public const string aTF_OKATO = "TF_OKATO";
		public const string aBillcod = "Billcod";
		public const string aBill_Namp = "Bill_Namp";
		public const string aBill_Namk = "Bill_Namk";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string chOrgType = "OrgType";
		public const string ObjectDescription = @"Типы счетов на оплату МП по ОМС";
		public const string _Entity = @"IES.F017_BILL_TYPES";

		public F017_BILL_TYPES()
			: base(_Entity)
		{
		}

		protected F017_BILL_TYPES(string DataName)
			: base(DataName)
		{
		}

		protected F017_BILL_TYPES(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected F017_BILL_TYPES(System.Runtime.Serialization.SerializationInfo info, StreamingContext context):
		 base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Builds an object bound to the given description, apartment and key, so objects the
			// base creates through this hook are F017_BILL_TYPES and the casts in GetInstance
			// hold.
			return new F017_BILL_TYPES(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F017_BILL_TYPES(this.DataName);
		}

		public GuidField F017BillTypesID
		{
			get
			{
				return (GuidField)this.Fields[aF017BillTypesID];
			}
		}

		public StringField TF_OKATO
		{
			get
			{
				return (StringField)this.Fields[aTF_OKATO];
			}
		}

		public StringField Billcod
		{
			get
			{
				return (StringField)this.Fields[aBillcod];
			}
		}

		public StringField Bill_Namp
		{
			get
			{
				return (StringField)this.Fields[aBill_Namp];
			}
		}

		public StringField Bill_Namk
		{
			get
			{
				return (StringField)this.Fields[aBill_Namk];
			}
		}

		public DateTimeField DATEBEG
		{
			get
			{
				return (DateTimeField)this.Fields[aDATEBEG];
			}
		}

		public DateTimeField DATEEND
		{
			get
			{
				return (DateTimeField)this.Fields[aDATEEND];
			}
		}

		public ChoiceField OrgType
		{
			get
			{
				return (ChoiceField)this.Fields[chOrgType];
			}
		}

		/// <summary>
		/// With no arguments this overload is chosen, so GetInstance() calls
		/// BaseObject.GetInstance("IES.F017_BILL_TYPES", true). Passing an apartment routes the
		/// same request to that apartment instead.
		/// </summary>
		public static F017_BILL_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (F017_BILL_TYPES)BaseObject.GetInstance(_Entity, isNew);
			
			return (F017_BILL_TYPES)apartment.GetInstance(_Entity, isNew);
		}

		public static F017_BILL_TYPES GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (F017_BILL_TYPES)BaseObject.GetInstance(_Entity, primaryKey);

			return (F017_BILL_TYPES)apartment.GetInstance(_Entity, primaryKey);
		}

		
		/// <summary>
		/// These names are literals rather than the a/ch constants above, so renaming a field means
		/// changing both places.
		/// </summary>
		public static readonly StepString siaF017BillTypesID = new StepString("F017BillTypesID");
		public static readonly StepString siaTF_OKATO = new StepString("TF_OKATO");
		public static readonly StepString siaBillcod = new StepString("Billcod");
		public static readonly StepString siaBill_Namp = new StepString("Bill_Namp");
		public static readonly StepString siaBill_Namk = new StepString("Bill_Namk");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString sichOrgType = new StepString("OrgType");

		

		
		public static class _OrgType
		{
		        public const int _0 = 0;
		        public const int _1 = 1;
		        public const int _2 = 2;
		}
	}

	
}
