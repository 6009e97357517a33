/*
 * Wraps one record of IES.F019_PERS_ACC_ORG with typed field accessors: an integer ORG_COD, string
 * names and codes, D_BEGIN/D_END dates, a Guid key and the ORG_TYPE choice. Records are created or
 * loaded through the GetInstance overloads, globally or within an Apartment. The KernelGetObject
 * overrides make the base build objects of this class. F018_BANK_PAY_ORG.OrgCod holds instances of
 * this type in a field Value.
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
	public class F019_PERS_ACC_ORG : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Names used to index Fields, so each must match a field defined for the entity. ORG_COD
		/// is read as an IntField, while the other codes are strings.
		/// </summary>
		public const string aORG_COD = "ORG_COD";
		public const string aNAM_ORGP = "NAM_ORGP";
		public const string aNAM_ORGK = "NAM_ORGK";
		public const string aTF_COD = "TF_COD";
		public const string aSMO_COD = "SMO_COD";
		public const string aD_BEGIN = "D_BEGIN";
		public const string aD_END = "D_END";
		public const string aTF_OKATO = "TF_OKATO";
		public const string aF019PersAccOrgID = "F019PersAccOrgID";
		public const string chORG_TYPE = "ORG_TYPE";
		public const string ObjectDescription = @"Справочник организаций, осуществляющих оплату медицинской помощи по обязательному медицинскому страхованию";
		public const string _Entity = @"IES.F019_PERS_ACC_ORG";

		public IntField ORG_COD
		{
			get
			{
				// The cast throws InvalidCastException if the stored field is not an IntField.
				return (IntField)this.Fields[aORG_COD];
			}
		}

		public StringField NAM_ORGP
		{
			get
			{
				return (StringField)this.Fields[aNAM_ORGP];
			}
		}

		public StringField NAM_ORGK
		{
			get
			{
				return (StringField)this.Fields[aNAM_ORGK];
			}
		}

		public StringField TF_COD
		{
			get
			{
				return (StringField)this.Fields[aTF_COD];
			}
		}

		public StringField SMO_COD
		{
			get
			{
				return (StringField)this.Fields[aSMO_COD];
			}
		}

		public DateTimeField D_BEGIN
		{
			get
			{
				return (DateTimeField)this.Fields[aD_BEGIN];
			}
		}

		public DateTimeField D_END
		{
			get
			{
				return (DateTimeField)this.Fields[aD_END];
			}
		}

		public StringField TF_OKATO
		{
			get
			{
				return (StringField)this.Fields[aTF_OKATO];
			}
		}

		public GuidField F019PersAccOrgID
		{
			get
			{
				return (GuidField)this.Fields[aF019PersAccOrgID];
			}
		}

		public ChoiceField ORG_TYPE
		{
			get
			{
				return (ChoiceField)this.Fields[chORG_TYPE];
			}
		}

		/// <summary>
		/// No-argument calls land here with isNew true. When apartment is null the request goes to
		/// BaseObject.GetInstance; otherwise it goes to the given apartment.
		/// </summary>
		public static F019_PERS_ACC_ORG GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (F019_PERS_ACC_ORG)BaseObject.GetInstance(_Entity, isNew);
			
			return (F019_PERS_ACC_ORG)apartment.GetInstance(_Entity, isNew);
		}

		public static F019_PERS_ACC_ORG GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (F019_PERS_ACC_ORG)BaseObject.GetInstance(_Entity, primaryKey);

			return (F019_PERS_ACC_ORG)apartment.GetInstance(_Entity, primaryKey);
		}

				/// <summary>
				/// The public constructor ties a new object to _Entity; the protected ones below
				/// serve subclasses, the KernelGetObject copies and deserialization.
				/// </summary>
				public F019_PERS_ACC_ORG()
			: base(_Entity)
		{
		}

		protected F019_PERS_ACC_ORG(string DataName)
			: base(DataName)
		{
		}

		protected F019_PERS_ACC_ORG(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}

		protected F019_PERS_ACC_ORG(System.Runtime.Serialization.SerializationInfo info, StreamingContext context):
		 base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F019_PERS_ACC_ORG(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Reuses this object's DataName, so an object built under another entity name through
			// the protected constructor keeps that name.
			return new F019_PERS_ACC_ORG(this.DataName);
		}
		
		/// <summary>
		/// Literal copies of the field names; keep them equal to the constants when renaming.
		/// </summary>
		public static readonly StepString siaORG_COD = new StepString("ORG_COD");
		public static readonly StepString siaNAM_ORGP = new StepString("NAM_ORGP");
		public static readonly StepString siaNAM_ORGK = new StepString("NAM_ORGK");
		public static readonly StepString siaTF_COD = new StepString("TF_COD");
		public static readonly StepString siaSMO_COD = new StepString("SMO_COD");
		public static readonly StepString siaD_BEGIN = new StepString("D_BEGIN");
		public static readonly StepString siaD_END = new StepString("D_END");
		public static readonly StepString siaTF_OKATO = new StepString("TF_OKATO");
		public static readonly StepString siaF019PersAccOrgID = new StepString("F019PersAccOrgID");
		public static readonly StepString sichORG_TYPE = new StepString("ORG_TYPE");

		

		
		/// <summary>
		/// Integer values of the ORG_TYPE choice as listed: 0, 1 and 2.
		/// </summary>
		public static class _ORG_TYPE
		{
		        public const int _0 = 0;
		        public const int _1 = 1;
		        public const int _2 = 2;
		}
	}

	
}
