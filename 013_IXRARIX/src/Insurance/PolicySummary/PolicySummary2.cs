using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Runtime2;
using IesDictionaries;
using Ies.OmsTypes;
using HealthInsurer.Registry;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;

namespace Insurance.PolicySummary
{
	/// <summary>
	/// Двойные полисы 141-ФЗ
	///
	/// </summary>
	[Serializable]
	public  class PolicySummary2 : PersistentObjectBase
	{
	
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		public PolicySummary2(): base("IES.POLICY_SUMMARY")
		{}

		/// <summary>
		/// Protected so derived entity classes can bind to a different data name than the public
		/// constructor's "IES.POLICY_SUMMARY".
		/// </summary>
		protected PolicySummary2(string DataName):base(DataName)
		{}

		protected PolicySummary2(ObjectDefinition od, Session apartment, object pkValue):base(od, apartment, pkValue)
		{}

		/// <summary>
		/// Needed for [Serializable]: deserialization calls this constructor, so removing it breaks
		/// restoring serialized instances.
		/// </summary>
		protected PolicySummary2(SerializationInfo info, StreamingContext context):base(info, context)
		{}

		/// <summary>
		/// Factory hook for records loaded by key: must return this exact type, or the casts in
		/// Load and LoadByKey fail at run time.
		/// </summary>
		protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
		{
			return new PolicySummary2(f, s, ap);
		}	
		
		/// <summary>
		/// A clone is built from this instance's data name rather than the constant, so it keeps
		/// whatever definition the original was created with.
		/// </summary>
		protected override EntityInstance CloneRecord()
		{
			return new PolicySummary2(EntityHelper.GetDataName(this));
		}	
		
		#region Attributes
		/// <summary>
		/// Return attribute PolicySummaryID 
		/// PolicySummaryID
		/// </summary>
		public IdValue PolicySummaryId
		{
			get
			{
				// Each read looks the field up by name in the record's field set; the string must
				// match the PolicySummaryIdField constant, or the lookup targets another field.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"PolicySummaryID"); 
			}
		}
	
		/// <summary>
		/// Return attribute Series 
		/// Серия
		/// </summary>
		public TextValue Series
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Series"); 
			}
		}
	
		/// <summary>
		/// Return attribute Number 
		/// Номер
		/// </summary>
		public TextValue Number
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Number"); 
			}
		}
	
		/// <summary>
		/// Return attribute LastName 
		/// Фамилия
		/// </summary>
		public TextValue LastName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"LastName"); 
			}
		}
	
		/// <summary>
		/// Return attribute FirstName 
		/// Имя
		/// </summary>
		public TextValue FirstName
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"FirstName"); 
			}
		}
	
		/// <summary>
		/// Return attribute Patronymic 
		/// Отчество
		/// </summary>
		public TextValue Patronymic
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Patronymic"); 
			}
		}
	
		/// <summary>
		/// Return attribute Birthday 
		/// День рождения
		/// </summary>
		public DateValue Birthday
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Birthday"); 
			}
		}
	
		/// <summary>
		/// Return attribute DateBegin 
		/// Дата начала действия полиса
		/// </summary>
		public DateValue DateBegin
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"DateBegin"); 
			}
		}
	
		/// <summary>
		/// Return attribute DateEnd 
		/// Дата окончания действия полиса
		/// </summary>
		public DateValue DateEnd
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"DateEnd"); 
			}
		}
	
		/// <summary>
		/// Return attribute InsuredID 
		/// InsuredID
		/// </summary>
		public IdValue InsuredId
		{
			get
			{
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"InsuredID"); 
			}
		}
	
		/// <summary>
		/// Return attribute Sex 
		/// Sex
		/// </summary>
		public Sex Sex
		{
			get
			{
				// The stored field value is converted to a Sex entity; the cast fails with an
				// invalid-cast error if the field holds any other entity type.
				return (Sex)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"Sex"));
			}
			set
			{
				// Writes into the same named field the getter reads; the entity is passed as is
				// and the field performs any conversion.
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"Sex"), value);
			}
		}
	
		/// <summary>
		/// Return attribute OmsType 
		/// Вид ОМС
		/// </summary>
		public OmsTypeEntity OmsType
		{
			get
			{
				return (OmsTypeEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"OmsType"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"OmsType"), value);
			}
		}
	
		/// <summary>
		/// Return attribute SMO 
		/// Страховая МО
		/// </summary>
		public SmoRecord Smo
		{
			get
			{
				return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"SMO"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"SMO"), value);
			}
		}
	
		#endregion Attributes
	    #region Static methods
		
		/// <summary>
		/// Creates a new record. With no session the global factory is used; otherwise the record
		/// is created inside the given session so it joins that session's work.
		/// </summary>
		public static PolicySummary2 Load(bool f = true, Session s = null)
		{
			if(s==null)
			{
				return (PolicySummary2)EntityFactory.Create(_POLICY_SUMMARY_NAME,f);
			}
			else
			{
				return (PolicySummary2)EntityLoader.Create(s,_POLICY_SUMMARY_NAME,f);
			}
		}
		
		/// <summary>
		/// Fetches an existing record by primary key, through the session when one is given; the
		/// result is cast, so an object of another type fails at run time.
		/// </summary>
		public static PolicySummary2 LoadByKey(object f , Session s = null)
		{
			if(s==null)
			{
				return (PolicySummary2)EntityCreator.GetByKey(_POLICY_SUMMARY_NAME, f);
			}
			else
			{
				return (PolicySummary2)EntityFinder.GetByKey(s, _POLICY_SUMMARY_NAME, f);
			}
		}

		#endregion Static methods
		
		#region constants
		//ObjectDefinition name
		public const string _POLICY_SUMMARY_NAME = "IES.POLICY_SUMMARY";
		/// <summary>
		/// PolicySummaryID
		/// AttributeDefinition name
		/// </summary>
		public static FieldName PolicySummaryIdField = new FieldName("PolicySummaryID");
		/// <summary>
		/// Серия
		/// AttributeDefinition name
		/// </summary>
		public static FieldName SeriesField = new FieldName("Series");
		/// <summary>
		/// Номер
		/// AttributeDefinition name
		/// </summary>
		public static FieldName NumberField = new FieldName("Number");
		/// <summary>
		/// Фамилия
		/// AttributeDefinition name
		/// </summary>
		public static FieldName LastNameField = new FieldName("LastName");
		/// <summary>
		/// Имя
		/// AttributeDefinition name
		/// </summary>
		public static FieldName FirstNameField = new FieldName("FirstName");
		/// <summary>
		/// Отчество
		/// AttributeDefinition name
		/// </summary>
		public static FieldName PatronymicField = new FieldName("Patronymic");
		/// <summary>
		/// День рождения
		/// AttributeDefinition name
		/// </summary>
		public static FieldName BirthdayField = new FieldName("Birthday");
		/// <summary>
		/// Дата начала действия полиса
		/// AttributeDefinition name
		/// </summary>
		public static FieldName DateBeginField = new FieldName("DateBegin");
		/// <summary>
		/// Дата окончания действия полиса
		/// AttributeDefinition name
		/// </summary>
		public static FieldName DateEndField = new FieldName("DateEnd");
		/// <summary>
		/// InsuredID
		/// AttributeDefinition name
		/// </summary>
		public static FieldName InsuredIdField = new FieldName("InsuredID");
		/// <summary>
		/// Sex
		/// AttributeDefinition name
		/// </summary>
		public static FieldName SexField = new FieldName("Sex");
		/// <summary>
		/// OmsType
		/// AttributeDefinition name
		/// </summary>
		public static FieldName OmsTypeField = new FieldName("OmsType");
		/// <summary>
		/// SMO
		/// AttributeDefinition name
		/// </summary>
		public static FieldName SmoField = new FieldName("SMO");
		/// <summary>
		/// InsuredPolicy
		/// AttributeDefinition name
		/// </summary>
		public static FieldName InsuredPolicyField = new FieldName("InsuredPolicy");

		#endregion  
	}	
}
