using System.Runtime.Serialization;

using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Должности работников организаций медицинского и фармацевтического профиля - Entity 'T005_POSITIONS_EMPLOYEES'
	/// </summary>
	[System.Serializable]
	public class T005_POSITIONS_EMPLOYEES: IESDataObject, IFederalDictionary
	{
		#region Constructors
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public T005_POSITIONS_EMPLOYEES() : base(_Entity)
		{
		}
		
		/// <summary>
        /// Internal constructor
		/// </summary>
		protected T005_POSITIONS_EMPLOYEES(string DataName): base(DataName)
		{
		}
	
		/// <summary>
		/// Constructor from parameters
		/// </summary>
		protected T005_POSITIONS_EMPLOYEES(GEst.Description.IObjectDescription od, 
							GEst.Common.Apartment apartment, 
							object pkValue
		) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Constructor from serialization
		/// </summary>
		protected T005_POSITIONS_EMPLOYEES(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory override: must return T005_POSITIONS_EMPLOYEES so the casts in GetInstance
		/// succeed.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od,
							GEst.Common.Apartment apartment, object pkValue)
		{
			// Arguments pass through unchanged to the parameter constructor.
			return new T005_POSITIONS_EMPLOYEES(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Blank instance keeping this object's DataName.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
            return new T005_POSITIONS_EMPLOYEES(this.DataName);
		}

		#endregion
	
		#region Predefined static properties
		#region Attributes
		
		
				/// <summary>
		/// static constructor <see cref="siaLeftIndex"/>
		/// </summary>
		public readonly static StepString siaLeftIndex = new StepString("LeftIndex");
		
				/// <summary>
		/// static constructor <see cref="siaRightIndex"/>
		/// </summary>
		public readonly static StepString siaRightIndex = new StepString("RightIndex");
		
				/// <summary>
		/// static constructor <see cref="siaTreeLevel"/>
		/// </summary>
		public readonly static StepString siaTreeLevel = new StepString("TreeLevel");
		
				/// <summary>
		/// static constructor <see cref="siaT005PositionsEmployeesID"/>
		/// </summary>
		public readonly static StepString siaT005PositionsEmployeesID = new StepString("T005PositionsEmployeesID");
		
				/// <summary>
		/// static constructor <see cref="siaName"/>
		/// </summary>
		public readonly static StepString siaName = new StepString("Name");
		
				/// <summary>
		/// static constructor <see cref="siaIsGrouping"/>
		/// </summary>
		public readonly static StepString siaIsGrouping = new StepString("IsGrouping");
		
				/// <summary>
		/// static constructor <see cref="siaIsSertificate"/>
		/// </summary>
		public readonly static StepString siaIsSertificate = new StepString("IsSertificate");
		
				/// <summary>
		/// static constructor <see cref="siaFormCode30"/>
		/// </summary>
		public readonly static StepString siaFormCode30 = new StepString("FormCode30");
		
				/// <summary>
		/// static constructor <see cref="siaIsActual"/>
		/// </summary>
		public readonly static StepString siaIsActual = new StepString("IsActual");
		
				/// <summary>
		/// static constructor <see cref="siaDateEnd"/>
		/// </summary>
		public readonly static StepString siaDateEnd = new StepString("DateEnd");
		
				/// <summary>
		/// static constructor <see cref="siaComment"/>
		/// </summary>
		public readonly static StepString siaComment = new StepString("Comment");
		
		#endregion
		#region Parents	
	
		/// <summary>
		/// static constructor <see cref="sipParentID"/>
		/// </summary>
		public readonly static StepString sipParentID = new StepString("ParentID");
		#endregion
		#region Childs	
	
		/// <summary>
		/// static constructor <see cref="sicChildren"/>
		/// </summary>
		public readonly static StepString sicChildren = new StepString("Children");
		#endregion
		#endregion
		
		#region Predefined property names

		/// <summary><para>
		/// LeftIndex is ATTR</para><para>
		/// Левый индекс
		/// </para></summary>
		public const string aLeftIndex = "LeftIndex";
		
		/// <summary><para>
		/// RightIndex is ATTR</para><para>
		/// Правый индекс
		/// </para></summary>
		public const string aRightIndex = "RightIndex";
		
		/// <summary><para>
		/// TreeLevel is ATTR</para><para>
		/// Уровень в дереве
		/// </para></summary>
		public const string aTreeLevel = "TreeLevel";
		
		/// <summary>
		/// T005PositionsEmployeesID is PK
		/// </summary>
		public const string aT005PositionsEmployeesID = "T005PositionsEmployeesID";
		
		/// <summary><para>
		/// Name is ATTR</para><para>
		/// Наименование
		/// </para></summary>
		public const string aName = "Name";
		
		/// <summary><para>
		/// IsGrouping is ATTR</para><para>
		/// Признак группировки
		/// </para></summary>
		public const string aIsGrouping = "IsGrouping";
		
		/// <summary><para>
		/// IsSertificate is ATTR</para><para>
		/// Фарм.деятельность, требующая наличия сертификата
		/// </para></summary>
		public const string aIsSertificate = "IsSertificate";
		
		/// <summary><para>
		/// FormCode30 is ATTR</para><para>
		/// Код должности по форме 30
		/// </para></summary>
		public const string aFormCode30 = "FormCode30";
		
		/// <summary><para>
		/// IsActual is ATTR</para><para>
		/// Флаг актуальности записи
		/// </para></summary>
		public const string aIsActual = "IsActual";
		
		/// <summary><para>
		/// DateEnd is ATTR</para><para>
		/// Дата окончания действия записи 
		/// </para></summary>
		public const string aDateEnd = "DateEnd";
		
		/// <summary><para>
		/// Comment is ATTR</para><para>
		/// Примечание
		/// </para></summary>
		public const string aComment = "Comment";
		
		/// <summary>
		/// ParentID is PARENT
		/// </summary>
		public const string pParentID = "ParentID";
		/// <summary>
		/// Children is PARENT_S
		/// </summary>
		public const string cChildren = "Children";
		/// <summary>
		/// Legacy description support
		/// </summary>
		public const string ObjectDescription = "Должности работников организаций медицинского и фармацевтического профиля";
		/// <summary>
		/// Full name includes namespace
		/// </summary>
		public const string _Entity = "IES.T005_POSITIONS_EMPLOYEES";
		#endregion
		#region Attribute fields
		
		/// <summary>
		/// LeftIndex is ATTR<para>
		/// Левый индекс</para>
		/// </summary>
		public IntField LeftIndex
		{
			get
			{
				// LeftIndex, RightIndex and TreeLevel are plain integer fields; nothing in this
				// class recalculates them when ParentID changes.
				return ((IntField)(this.Fields[aLeftIndex]));
			}
		}
		
		/// <summary>
		/// RightIndex is ATTR<para>
		/// Правый индекс</para>
		/// </summary>
		public IntField RightIndex
		{
			get
			{
				// Read together with LeftIndex; this class does not enforce any relation between
				// the two values.
				return ((IntField)(this.Fields[aRightIndex]));
			}
		}
		
		/// <summary>
		/// TreeLevel is ATTR<para>
		/// Уровень в дереве</para>
		/// </summary>
		public IntField TreeLevel
		{
			get
			{
				// TreeLevel is stored rather than derived, so it can differ from the actual depth
				// of the ParentID chain unless it is maintained elsewhere.
				return ((IntField)(this.Fields[aTreeLevel]));
			}
		}
		
		/// <summary>
		/// T005PositionsEmployeesID is PK
		/// </summary>
		public IntField T005PositionsEmployeesID
		{
			get
			{
				// Unlike the other entities here, the primary key is an IntField, not a Guid, so
				// primaryKey arguments for this type must be integers.
				return ((IntField)(this.Fields[aT005PositionsEmployeesID]));
			}
		}
		
		/// <summary>
		/// Name is ATTR<para>
		/// Наименование</para>
		/// </summary>
		public StringField Name
		{
			get
			{
				return ((StringField)(this.Fields[aName]));
			}
		}
		
		/// <summary>
		/// IsGrouping is ATTR<para>
		/// Признак группировки</para>
		/// </summary>
		public BoolField IsGrouping
		{
			get
			{
				return ((BoolField)(this.Fields[aIsGrouping]));
			}
		}
		
		/// <summary>
		/// IsSertificate is ATTR<para>
		/// Фарм.деятельность, требующая наличия сертификата</para>
		/// </summary>
		public BoolField IsSertificate
		{
			get
			{
				return ((BoolField)(this.Fields[aIsSertificate]));
			}
		}
		
		/// <summary>
		/// FormCode30 is ATTR<para>
		/// Код должности по форме 30</para>
		/// </summary>
		public IntField FormCode30
		{
			get
			{
				// FormCode30 is an IntField, not a string, unlike the Code fields of the other
				// entities.
				return ((IntField)(this.Fields[aFormCode30]));
			}
		}
		
		/// <summary>
		/// IsActual is ATTR<para>
		/// Флаг актуальности записи</para>
		/// </summary>
		public BoolField IsActual
		{
			get
			{
				// IsActual and DateEnd are separate fields; neither is derived from the other
				// here.
				return ((BoolField)(this.Fields[aIsActual]));
			}
		}
		
		/// <summary>
		/// DateEnd is ATTR<para>
		/// Дата окончания действия записи </para>
		/// </summary>
		public DateTimeField DateEnd
		{
			get
			{
				return ((DateTimeField)(this.Fields[aDateEnd]));
			}
		}
		
		/// <summary>
		/// Comment is ATTR<para>
		/// Примечание</para>
		/// </summary>
		public StringField Comment
		{
			get
			{
				return ((StringField)(this.Fields[aComment]));
			}
		}
		
		#endregion
		#region Parents properties
		
		/// <summary>
		/// ParentID is PARENT
		/// </summary>
		public T005_POSITIONS_EMPLOYEES ParentID
		{
			get
			{
				// Self-reference to the parent node; a null value presumably marks a root, and no
				// cycle check is done in this class.
				return ((T005_POSITIONS_EMPLOYEES)(this.Fields[pParentID].Value));
			}
			set
			{
				// Setting the parent does not touch LeftIndex, RightIndex or TreeLevel.
				this.Fields[pParentID].Value = value;
			}
		}
		
		#endregion	
		#region Childs properties
		
		/// <summary>
		/// Children is PARENT_S
		/// </summary>
		public ChildList Children
		{
			get
			{
				// Children is the reverse side of ParentID.
				return ((ChildList)(this.Fields[cChildren]));
			}
		}
	
		#endregion
		#region Get instance methods

		/// <summary>
		/// Получить новую сущность
		/// </summary>
		public static T005_POSITIONS_EMPLOYEES GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// A null apartment falls back to the static base lookup; otherwise the given apartment
			// creates the object.
			if (apartment == null)
				return (T005_POSITIONS_EMPLOYEES)GetInstance(_Entity, isNew);
			return (T005_POSITIONS_EMPLOYEES)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Получить сущность по значениям первичого ключа
		/// </summary>
		public static T005_POSITIONS_EMPLOYEES GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// The primary key here is the integer T005PositionsEmployeesID.
			if (apartment == null)
				return (T005_POSITIONS_EMPLOYEES)GetInstance(_Entity, primaryKey);
			return (T005_POSITIONS_EMPLOYEES)apartment.GetInstance(_Entity, primaryKey);
		}
		
		#endregion
	}
}
