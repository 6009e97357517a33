/*
 * Maps one record of the "IES.RANGE_POLICY_LINK" object definition onto typed properties. Each
 * property looks up its field by a literal name in the collection returned by
 * EntityAccess.GetFields(this). Reference properties pass that field through
 * ValueConverter.ToEntity on read and ValueWriter.SetValue on write, while the scalar ones have no
 * setter. The static Load and LoadByKey methods take one path when no Session is given and
 * another, bound to that session, when one is, then cast the result to RangePolicyLink.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Runtime2;
using Certificates;
using Accounts;
using Insurance.Policies;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;

namespace Insurance.RangePolicy
{
	/// <summary>
	/// Полис по диапазону
	///
	/// </summary>
	[Serializable]
	public  class RangePolicyLink : PersistentObjectBase
	{
	
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		public RangePolicyLink(): base("IES.RANGE_POLICY_LINK")
		{}

		/// <summary>
		/// Binds the instance to whatever definition name is passed in, which lets CloneRecord keep
		/// the current record's name instead of the fixed one used by the public constructor.
		/// </summary>
		protected RangePolicyLink(string DataName):base(DataName)
		{}

		protected RangePolicyLink(ObjectDefinition od, Session apartment, object pkValue):base(od, apartment, pkValue)
		{}

		protected RangePolicyLink(SerializationInfo info, StreamingContext context):base(info, context)
		{}

		/// <summary>
		/// Hands the definition, session and key value straight to the matching protected
		/// constructor, so each instance built here is exactly a RangePolicyLink.
		/// </summary>
		protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
		{
			return new RangePolicyLink(f, s, ap);
		}	
		
		/// <summary>
		/// Creates an empty instance under this record's data name, taken from
		/// EntityHelper.GetDataName, not under _RANGE_POLICY_LINK_NAME.
		/// </summary>
		protected override EntityInstance CloneRecord()
		{
			return new RangePolicyLink(EntityHelper.GetDataName(this));
		}	
		
		#region Attributes
		/// <summary>
		/// Return attribute RangePolicyLinkID 
		/// Идентификатор
		/// </summary>
		public IdValue RangePolicyLinkId
		{
			get
			{
				// The field name here is a literal, not RangePolicyLinkIdField, so renaming a
				// field means changing both places.
				return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"RangePolicyLinkID"); 
			}
		}
	
		/// <summary>
		/// Return attribute Number 
		/// Номер ENP
		/// </summary>
		public TextValue Number
		{
			get
			{
				return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"Number"); 
			}
		}
	
		/// <summary>
		/// Return attribute ReserveDateTime 
		/// Дата/время резервирования
		/// </summary>
		public DateValue ReserveDateTime
		{
			get
			{
				return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this),"ReserveDateTime"); 
			}
		}
	
		/// <summary>
		/// Return attribute CertificateNumberRange 
		/// Диапазон
		/// </summary>
		public CertificateNumberRange CertificateNumberRange
		{
			get
			{
				// The explicit cast throws InvalidCastException if the converted value is not a
				// CertificateNumberRange; a null result stays null.
				return (CertificateNumberRange)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"CertificateNumberRange"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"CertificateNumberRange"), value);
			}
		}
	
		/// <summary>
		/// Return attribute Creator 
		/// Создатель
		/// </summary>
		public User Creator
		{
			get
			{
				return (User)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"Creator"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"Creator"), value);
			}
		}
	
		/// <summary>
		/// Return attribute Policy 
		/// Полис
		/// </summary>
		public Policy Policy
		{
			get
			{
				return (Policy)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this),"Policy"));
			}
			set
			{
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this),"Policy"), value);
			}
		}
	
		#endregion Attributes
	    #region Static methods
		
		/// <summary>
		/// With no session the record comes from EntityFactory.Create, and with one it comes from
		/// EntityLoader.Create for that session; f is passed on unchanged either way.
		/// </summary>
		public static RangePolicyLink Load(bool f = true, Session s = null)
		{
			if(s==null)
			{
				return (RangePolicyLink)EntityFactory.Create(_RANGE_POLICY_LINK_NAME,f);
			}
			else
			{
				return (RangePolicyLink)EntityLoader.Create(s,_RANGE_POLICY_LINK_NAME,f);
			}
		}
		
		/// <summary>
		/// Splits the same way as Load: EntityCreator.GetByKey without a session and
		/// EntityFinder.GetByKey with one, with the key f passed through as given.
		/// </summary>
		public static RangePolicyLink LoadByKey(object f , Session s = null)
		{
			if(s==null)
			{
				return (RangePolicyLink)EntityCreator.GetByKey(_RANGE_POLICY_LINK_NAME, f);
			}
			else
			{
				return (RangePolicyLink)EntityFinder.GetByKey(s, _RANGE_POLICY_LINK_NAME, f);
			}
		}

		#endregion Static methods
		
		#region constants
		//ObjectDefinition name
		public const string _RANGE_POLICY_LINK_NAME = "IES.RANGE_POLICY_LINK";
		/// <summary>
		/// Идентификатор
		/// AttributeDefinition name
		/// </summary>
		public static FieldName RangePolicyLinkIdField = new FieldName("RangePolicyLinkID");
		/// <summary>
		/// Номер ENP
		/// AttributeDefinition name
		/// </summary>
		public static FieldName NumberField = new FieldName("Number");
		/// <summary>
		/// Дата/время резервирования
		/// AttributeDefinition name
		/// </summary>
		public static FieldName ReserveDateTimeField = new FieldName("ReserveDateTime");
		/// <summary>
		/// Диапазон
		/// AttributeDefinition name
		/// </summary>
		public static FieldName CertificateNumberRangeField = new FieldName("CertificateNumberRange");
		/// <summary>
		/// Создатель
		/// AttributeDefinition name
		/// </summary>
		public static FieldName CreatorField = new FieldName("Creator");
		/// <summary>
		/// Полис
		/// AttributeDefinition name
		/// </summary>
		public static FieldName PolicyField = new FieldName("Policy");

		#endregion  
	}	
}
