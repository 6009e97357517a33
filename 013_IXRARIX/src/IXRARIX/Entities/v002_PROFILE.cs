/*
 * Describes one entity of a federal medical-care profile dictionary as a data object whose eight
 * columns are named by string constants. Each constant serves three purposes: it keys the base
 * Fields collection behind a typed property, it seeds a static StepString for building
 * expressions, and it names the column. The KernelGetObject overrides let the base class create
 * instances of this concrete type. The static GetInstance methods then cast those instances back,
 * fetching them either globally or from a given Apartment. Initialize adds one default after the
 * base setup.
 */
using System;
using GEst.Common;
using GEst.Expression;
using GEst.Description;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Классификатор профилей оказанной медицинской помощи
	/// </summary>
	[Serializable]
	public class V002_PROFILE: IESDataObject, IFederalDictionary 
	{		
  	/// <summary>
		/// Код
		/// </summary>
		public const string aIDPR = "IDPR";
  	/// <summary>
		/// Наименование
		/// </summary>
		public const string aPRNAME = "PRNAME";
  	/// <summary>
		/// BEGDATE
		/// </summary>
		public const string aDATEBEG = "DATEBEG";
  	/// <summary>
		/// ENDDATE
		/// </summary>
		public const string aDATEEND = "DATEEND";
  	/// <summary>
		/// RegionalCode
		/// </summary>
		public const string aRegionalCode = "RegionalCode";
  	/// <summary>
		/// Региональная часть
		/// </summary>
		public const string aRegionalName = "RegionalName";
  	/// <summary>
		/// IS_IDENT
		/// </summary>
		public const string aIS_IDENT = "IS_IDENT";
  	/// <summary>
		/// ID
		/// </summary>
		public const string aPARENT_ID = "PARENT_ID";
		
		/// <summary>
		/// Описание объекта
		/// </summary>
		public const string ObjectDescription = "Классификатор профилей оказанной медицинской помощи";
		
		/// <summary>
		/// Имя сущности,
		/// используемой компонентами DataObject
		/// </summary>
    public const string _Entity = "IES.V002_PROFILE";

		#region Constructors...

		/// <summary>
		/// Passes _Entity, the same name the GetInstance methods use, so a directly constructed
		/// object and a fetched one refer to the same entity.
		/// </summary>
		public V002_PROFILE(): base(_Entity) {}
		
		#region Service constructors
		
		/// <summary>
		/// This constructor is used for temporary
		/// DataObjects (not stored in ObjectStorage).
		/// </summary>
		protected V002_PROFILE(string DataName): base(DataName) {}
    
		/// <summary>
		/// CreateFilledInstance
		/// </summary>
		protected V002_PROFILE(IObjectDescription od, Apartment apartment, 
			object pkValue): base(od, apartment, pkValue) {}
    
		/// <summary>
		/// Служебный конструктор для Remoting
		/// </summary>
		protected V002_PROFILE(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context): base(info, context) {}
			
		/// <summary>
		/// Creates DataObject with specified ObjectDescription
		/// in specified Apartment
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, 
			Apartment apartment, object pkValue)
		{
			// Returning this concrete type is what lets the casts in GetInstance succeed on
			// objects the base creates through this hook.
			return new V002_PROFILE(od, apartment, pkValue);
		}
		
    
		/// <summary>
		/// Creates DataObject within it's own ObjectDescription
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Uses base.DataName rather than _Entity, so a temporary copy keeps whatever data name
			// the current instance was built with.
			return new V002_PROFILE(base.DataName); 
		}
		
		#endregion

		#endregion
		
		#region Fields...

		/// <summary>
		/// Each accessor looks up the untyped field by its name constant and casts it explicitly.
		/// If the stored field has a different type, the cast throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.IntField IDPR
		{
			get { return (GEst.Common.Fields.IntField)this.Fields[aIDPR]; }
		}
		public GEst.Common.Fields.StringField PRNAME
		{
			get { return (GEst.Common.Fields.StringField)this.Fields[aPRNAME]; }
		}
		public GEst.Common.Fields.DateTimeField DATEBEG
		{
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEBEG]; }
		}
		public GEst.Common.Fields.DateTimeField DATEEND
		{
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aDATEEND]; }
		}
		public GEst.Common.Fields.StringField RegionalCode
		{
			get { return (GEst.Common.Fields.StringField)this.Fields[aRegionalCode]; }
		}
		public GEst.Common.Fields.StringField RegionalName
		{
			get { return (GEst.Common.Fields.StringField)this.Fields[aRegionalName]; }
		}
		public GEst.Common.Fields.BoolField IS_IDENT
		{
			get { return (GEst.Common.Fields.BoolField)this.Fields[aIS_IDENT]; }
		}
		public GEst.Common.Fields.IntField PARENT_ID
		{
			get { return (GEst.Common.Fields.IntField)this.Fields[aPARENT_ID]; }
		}
		#endregion
		#region StepFields...
		
		/// <summary>
		/// Built once when the type loads, from the same strings that key Fields, so expression
		/// steps and field lookups always name the same column.
		/// </summary>
		public static readonly StepString siaIDPR = new GEst.Expression.StepString(aIDPR);
		public static readonly StepString siaPRNAME = new GEst.Expression.StepString(aPRNAME);
		public static readonly StepString siaDATEBEG = new GEst.Expression.StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new GEst.Expression.StepString(aDATEEND);
		public static readonly StepString siaRegionalCode = new GEst.Expression.StepString(aRegionalCode);
		public static readonly StepString siaRegionalName = new GEst.Expression.StepString(aRegionalName);
		public static readonly StepString siaIS_IDENT = new GEst.Expression.StepString(aIS_IDENT);
		public static readonly StepString siaPARENT_ID = new GEst.Expression.StepString(aPARENT_ID);
		#endregion
		
		#region Misc

    #region GetInstance...
		
		/// <summary>
		/// Получение экземпляра V002_PROFILE
		/// </summary>
		public static V002_PROFILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the request goes to the inherited static GetInstance; otherwise
			// the given apartment serves it. isNew is forwarded unchanged in both cases.
			if (apartment == null)
				return (V002_PROFILE)GetInstance(_Entity, isNew);
			else
				return (V002_PROFILE)apartment.GetInstance(_Entity, isNew);
		}
		
    /// <summary>
    /// Получение экземпляра V002_PROFILE по значению
    /// первичного ключа
    /// </summary>
    public static V002_PROFILE GetInstance(object primaryKey, 
					  Apartment apartment = null)
    {
      // Same split as above, but looks up by primary key. The result is cast to V002_PROFILE, so
      // an object of another type from either source throws InvalidCastException.
      if (apartment == null)
        return (V002_PROFILE)GetInstance(_Entity, primaryKey);
			else
				return (V002_PROFILE)apartment.GetInstance(_Entity, primaryKey);
    }
		
    #endregion

		protected override void Initialize() {
    	base.Initialize();
		
    	// Runs after base.Initialize, so this false default replaces any value the base step
    	// leaves in IS_IDENT.
    	IS_IDENT.Value = false;
		}

		#endregion

	}
}
