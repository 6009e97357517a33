/*
 * Maps one persistent record stored under "IES.SCHET_PAYMENT" to typed properties, each found by a
 * literal field string in the entity's field set. Cost, Number, PaymentDate and PaymentType return
 * the field value itself, while SchetRecord and Users unwrap referenced objects through
 * ValueConverter and write them through ValueWriter. CreateNew and CreateFromKey choose a
 * session-free or session-bound path.
 */
namespace SchetPayments
{
	using System;
	using System.Runtime.Serialization;

	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Runtime2;
	using Types;
	using __ne48c0643124cfecc19c98cff;
	using b48ed280d5714673a5a2285833469aac;
	using __nc5b769568b2452f55dc268ed;

	
	[Serializable]
	public class SchetPayment : PersistentObjectBase
	{
		
		/// <summary>
		/// This data name must match the strings used in CreateNew and CreateFromKey.
		/// </summary>
		public SchetPayment() : base("IES.SCHET_PAYMENT")
		{
		}
		
		protected SchetPayment(string DataName) : base(DataName)
		{
		}
		
		protected SchetPayment(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		protected SchetPayment(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		protected override EntityInstance NewWithFields(ObjectDefinition f, Session s, object ap)
		{
			return new SchetPayment(f, s, ap);
		}
		
		protected override EntityInstance NewFromCopy()
		{
			// The copy reuses this instance's data name rather than the constant.
			return new SchetPayment(EntityHelper.GetDataName(this));
		}
		
		public static readonly FieldName schetPaymentId = new FieldName("SchetPaymentID");

		/// <summary>
		/// The getter passes the literal "SchetPaymentID" and does not use the static FieldName
		/// above it.
		/// </summary>
		public IdValue SchetPaymentId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetPaymentID");
			}
		}
		
		public static readonly FieldName cost = new FieldName("Cost");

		public MoneyValue Cost
		{
			get
			{
				return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Cost");
			}
		}
		
		public static readonly FieldName number = new FieldName("Number");

		public TextValue Number
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Number");
			}
		}
		
		public static readonly FieldName paymentDate = new FieldName("PaymentDate");

		public DateValue PaymentDate
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PaymentDate");
			}
		}
		
		public static readonly FieldName paymentType = new FieldName("PaymentType");

		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue PaymentType
		{
			get
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PaymentType");
			}
		}
		
		public static readonly FieldName schet = new FieldName("Schet");

		/// <summary>
		/// The property is named SchetRecord but reads and writes the field "Schet", the same
		/// string held by the static schet.
		/// </summary>
		public MedicalBilling.BillingStatement SchetRecord
		{
			get
			{
				return (MedicalBilling.BillingStatement)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"), value);
			}
		}
		
		public static readonly FieldName users = new FieldName("Users");

		public Accounts.User Users
		{
			get
			{
				return (Accounts.User)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value);
			}
		}
		
		/// <summary>
		/// A null session creates through EntityFactory, otherwise through EntityLoader for that
		/// session; the flag f is passed unchanged.
		/// </summary>
		public static SchetPayment CreateNew(bool f = true, Session s = null)
		{
			if(s == null)
			{
				return (SchetPayment)EntityFactory.CreateEntity("IES.SCHET_PAYMENT", f);
			}
			else
			{
				return (SchetPayment)EntityLoader.CreateEntity(s, "IES.SCHET_PAYMENT", f);
			}
		}
		
		/// <summary>
		/// The key f goes to EntityCreator without a session and to EntityFinder with one; the cast
		/// throws if another type comes back.
		/// </summary>
		public static SchetPayment CreateFromKey(object f, Session s = null)
		{
			if(s == null)
			{
				return (SchetPayment)EntityCreator.GetEntity("IES.SCHET_PAYMENT", f);
			}
			else
			{
				return (SchetPayment)EntityFinder.GetEntity(s, "IES.SCHET_PAYMENT", f);
			}
		}
	}
}
