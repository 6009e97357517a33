/*
 * Exposes an act record stored under "IXRARIX.SCHET_ACT" as a typed entity. Each property looks up
 * a field by name in the entity's field set and casts it to a value type, a linked billing
 * statement or a collection. The static Create and Load methods take one runtime path when no
 * session is given and a session-bound path otherwise. The Instantiate and InstantiateFromInfo
 * overrides let the base class make new SchetAct instances. The static FieldName fields repeat the
 * strings the getters use, so renaming a field means changing both.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Акты
	/// </summary>
	[Serializable]
	public class SchetAct : Common.Data.PersistentObjectBase
	{
		//
		// Constructors
		//
		public SchetAct() : base("IXRARIX.SCHET_ACT")
		{
		}
		/// <summary>
		/// Lets a derived entity bind to its own data name instead of "IXRARIX.SCHET_ACT".
		/// </summary>
		protected SchetAct(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Reached through Instantiate; the definition, session and primary-key value go straight
		/// to the base.
		/// </summary>
		protected SchetAct(Data2.ObjectDefinition od, Domain.Session Apartment, object PKValue) : base(od, Apartment,PKValue) { }
		/// <summary>
		/// Deserialization constructor; the stored data is handed to the base unchanged.
		/// </summary>
		protected SchetAct(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Factory hook that makes the base produce this exact type; the arguments are forwarded
		/// unchanged to the three-argument constructor.
		/// </summary>
		protected override EntityModels.EntityInstance Instantiate(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{ 
			return new SchetAct( f, s, ap); 
		}
		/// <summary>
		/// Uses the data name of this instance rather than the fixed literal, so an instance built
		/// with the string constructor keeps its own name.
		/// </summary>
		protected override EntityModels.EntityInstance InstantiateFromInfo() {return new SchetAct(Runtime2.EntityHelper.GetDataName(this));}
		//
		// Properties
		//
		/// <summary>
		/// ID
		/// </summary>
		public Types.IdValue SchetActId
		{
			// The lookup string is "SchetActID" with an upper-case D, matching SchetActIdProperty;
			// there is no setter.
			get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SchetActID"); } 
		}

		/// <summary>
		/// Стоимость
		/// </summary>
		public Money.MoneyValue TotalCost
		{
			get { return (Money.MoneyValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "TotalCost"); } 
		}

		public Codes.CodeValue Number
		{
			get { return (Codes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Number"); } 
		}

		/// <summary>
		/// Доля страховой
		/// </summary>
		public Money.MoneyValue PayOut
		{
			get { return (Money.MoneyValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PayOut"); } 
		}

		/// <summary>
		/// Дата создания
		/// </summary>
		public Dates.DateValue CreateDate
		{
			get { return (Dates.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "CreateDate"); } 
		}

		public MedicalBilling.BillingStatement Schet
		{
			// Unlike the value properties, the raw field is passed through ValueConverter.ToEntity
			// before the cast, because it holds a reference rather than a plain value.
			get { return (MedicalBilling.BillingStatement)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Schet")); } 
			// Writes by handing the field object and the new statement to ValueWriter.SetReference
			// instead of assigning the field.
			set { Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Schet"), value); }
		}

		/// <summary>
		/// Collection properties have no setter, so the collection object cannot be replaced
		/// through this class.
		/// </summary>
		public EntityCollections.EntityCollection SchetActItems
		{
			get { return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SchetActItems"); } 
		}

		public EntityCollections.EntityCollection SignedMessages
		{
			get { return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SignedMessages"); } 
		}


		//
		// Static methods
		//
		public static SchetAct Create(bool f = true, Domain.Session s = null)
		{
			// Without a session the entity comes from EntityFactory; with one, from EntityLoader
			// bound to s. In both cases f is passed through unchanged.
			if (s == null)
				return (SchetAct)Runtime2.EntityFactory.Create("IXRARIX.SCHET_ACT",f);
			else
				return (SchetAct)Runtime2.EntityLoader.Create(s,"IXRARIX.SCHET_ACT",f);
		}

		public static SchetAct Load(object f, Domain.Session s = null)
		{
			// Same split as Create: EntityCreator.Load without a session, EntityFinder.Find within
			// s, with f forwarded unchanged.
			if (s == null)
				return (SchetAct)Runtime2.EntityCreator.Load("IXRARIX.SCHET_ACT",f);
			else
				return (SchetAct)Runtime2.EntityFinder.Find(s,"IXRARIX.SCHET_ACT",f);
		}

		//
		// Fields
		//
		public static FieldNames.FieldName SchetActIdProperty =  new FieldNames.FieldName("SchetActID");
		/// <summary>
		/// Each string must match the one its getter passes to GetField, and a mismatch is not
		/// caught at compile time.
		/// </summary>
		public static FieldNames.FieldName TotalCostProperty =  new FieldNames.FieldName("TotalCost");
		public static FieldNames.FieldName NumberProperty =  new FieldNames.FieldName("Number");
		public static FieldNames.FieldName PayOutProperty =  new FieldNames.FieldName("PayOut");
		public static FieldNames.FieldName CreateDateProperty =  new FieldNames.FieldName("CreateDate");
		public static FieldNames.FieldName SchetProperty =  new FieldNames.FieldName("Schet");
		public static FieldNames.FieldName SchetActItemsProperty =  new FieldNames.FieldName("SchetActItems");
		public static FieldNames.FieldName SignedMessagesProperty =  new FieldNames.FieldName("SignedMessages");
	}
}
