using GEst.Description;

using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
namespace IXRARIX.Entities {
	/// <summary>
	///  Перечень технологических правил реализации ФЛК в ИС ведения персонифицированного учета сведений об оказанной медицинской помощи
	/// </summary>
	[Serializable()]
	public class Q015_FLK_MP : IESDataObject, IFederalDictionary {

		#region Fields
		/// <summary>
		/// Each constant's value is the key used with the Fields indexer, so it must stay equal to
		/// the field name in the entity description. If they differ, the error appears only when
		/// the property is first read.
		/// </summary>
		public const string aQ015FlkMpID = "Q015FlkMpID";
		public const string aID_TEST = "ID_TEST";
		public const string aNSI_OBJ = "NSI_OBJ";
		public const string aNSI_EL = "NSI_EL";
		public const string aUSL_TEST = "USL_TEST";
		public const string aVAL_EL = "VAL_EL";
		public const string aMIN_LEN = "MIN_LEN";
		public const string aMAX_LEN = "MAX_LEN";
		public const string aMASK_VAL = "MASK_VAL";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";

		/// <summary>
		/// The p prefix marks a link to another dictionary. The field's Value holds the linked
		/// object itself rather than a key.
		/// </summary>
		public const string pID_EL = "ID_EL";

		/// <summary>
		/// The c prefix marks a child collection. The field object is itself the list, so the
		/// property casts the field rather than its Value.
		/// </summary>
		public const string cQ015FlkMpTypeMds = "Q015FlkMpTypeMds";

		#endregion

		#region Object description
		public const string ObjectDescription = "Перечень технологических правил реализации ФЛК в ИС ведения персонифицированного учета сведений об оказанной медицинской помощи";
		/// <summary>
		/// Must equal the name passed by the public constructor. Both GetInstance overloads request
		/// the entity by this string, so the two must change together.
		/// </summary>
		public const string _Entity = "IXRARIX.Q015_FLK_MP";
		public Q015_FLK_MP() : base("IXRARIX.Q015_FLK_MP") { }
		/// <summary>
		/// Lets the base class build an instance under a different data name. The parameterless
		/// KernelGetObject uses it to carry DataName into the new object.
		/// </summary>
		protected Q015_FLK_MP(string DataName) : base(DataName) { }
		protected Q015_FLK_MP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		#endregion

		#region Serialization
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		/// <param name="info">Данные <see cref="SerializationInfo"/> для сериализации</param>
		/// <param name="context">Данные <see cref="StreamingContext"/> для сериализации</param>
		protected Q015_FLK_MP(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
		#region BaseObject methods
		/// <summary>
		/// The base class creates objects through these overrides, so each must return this exact
		/// type. Otherwise the casts in GetInstance throw.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new Q015_FLK_MP(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new Q015_FLK_MP(this.DataName); }
		#endregion
		
		#region Properties
		/// <summary>
		/// Перечень технологических правил реализации ФЛК в ИС ведения персонифицированного учета сведений об оказанной медицинской помощи
		/// </summary>
		public GuidField Q015FlkMpID { get { return (GuidField)(Fields[aQ015FlkMpID]); } }
		/// <summary>
		/// идентификатор правила
		/// </summary>
		public StringField ID_TEST { get { return (StringField)(Fields[aID_TEST]); } }
		/// <summary>
		/// условно-постоянная справочная информация (НСИ), обрабатываемая в автоматизированной системе
		/// </summary>
		public StringField NSI_OBJ { get { return (StringField)(Fields[aNSI_OBJ]); } }
		/// <summary>
		/// элемент НСИ, проверяющий по данному правилу
		/// </summary>
		public StringField NSI_EL { get { return (StringField)(Fields[aNSI_EL]); } }
		/// <summary>
		/// условие проверки
		/// </summary>
		public StringField USL_TEST { get { return (StringField)(Fields[aUSL_TEST]); } }
		/// <summary>
		/// проверяемое значение
		/// </summary>
		public StringField VAL_EL { get { return (StringField)(Fields[aVAL_EL]); } }
		/// <summary>
		/// минимальное и максимальное допустимые значения длины элемента
		/// </summary>
		public IntField MIN_LEN { get { return (IntField)(Fields[aMIN_LEN]); } }
		/// <summary>
		/// минимальное и максимальное допустимые значения длины элемента
		/// </summary>
		public IntField MAX_LEN { get { return (IntField)(Fields[aMAX_LEN]); } }
		/// <summary>
		/// маска значения элемента
		/// </summary>
		public StringField MASK_VAL { get { return (StringField)(Fields[aMASK_VAL]); } }
		/// <summary>
		/// комментарий о настройке проверки
		/// </summary>
		public StringField COMMENT { get { return (StringField)(Fields[aCOMMENT]); } }
		/// <summary>
		/// дата начала действия правила ФЛК
		/// </summary>
		public DateTimeField DATEBEG { get { return (DateTimeField)(Fields[aDATEBEG]); } }
		/// <summary>
		/// дата окончания действия правила ФЛК
		/// </summary>
		public DateTimeField DATEEND { get { return (DateTimeField)(Fields[aDATEEND]); } }

		/// <summary>
		/// тег файлов информационного обмена при ведении персонифицированного учета сведений об оказанной медицинской помощи
		/// </summary>
		public Q018_DESCR_R ID_EL
		{
			// A null Value returns null. A value of any other type throws InvalidCastException.
			// The setter assigns without a type check.
			get { return (Q018_DESCR_R)Fields[pID_EL].Value; }
			set { Fields[pID_EL].Value = value; }
		}

		public GEst.Common.Collections.ChildList Q015FlkMpTypeMds {
			get {
				return (GEst.Common.Collections.ChildList)(Fields[cQ015FlkMpTypeMds]); }
		}

		#region instance methods
		/// <summary>
		/// Получить экземпляр <see cref="Q015_FLK_MP"/>
		/// </summary>
		/// <param name="isNew">Будет ли создаваемый объект новым</param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q015_FLK_MP"/></returns>
		public static Q015_FLK_MP GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the static BaseObject factory is used; otherwise the apartment's
			// own factory is. The cast throws if the entity name yields another type.
			return (Q015_FLK_MP)(apartment==null ? GEst.Common.BaseObject.GetInstance(Q015_FLK_MP._Entity, isNew) : apartment.GetInstance(Q015_FLK_MP._Entity, isNew));
		}

		/// <summary>
		/// Получить экземпляр <see cref="Q015_FLK_MP"/>
		/// </summary>
		/// <param name="primaryKey">Первичный ключ <see cref="Q015_FLK_MP"/></param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q015_FLK_MP"/></returns>
		public static Q015_FLK_MP GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument binds to the other overload, so GetInstance(true) creates a new
			// object rather than loading one keyed by true.
			return (Q015_FLK_MP)(apartment == null ? GEst.Common.BaseObject.GetInstance(Q015_FLK_MP._Entity, primaryKey) : apartment.GetInstance(Q015_FLK_MP._Entity, primaryKey));
		}
		#endregion
		#endregion
		
		#region Steps
		/// <summary>
		/// Step names repeat the field-name constants and must change with them. Otherwise
		/// expressions built from these steps refer to a field the object lacks.
		/// </summary>
		public static readonly StepString siaQ015FlkMpID = new StepString("Q015FlkMpID");
		public static readonly StepString siaID_TEST = new StepString("ID_TEST");
		public static readonly StepString siaNSI_OBJ = new StepString("NSI_OBJ");
		public static readonly StepString siaNSI_EL = new StepString("NSI_EL");
		public static readonly StepString siaUSL_TEST = new StepString("USL_TEST");
		public static readonly StepString siaVAL_EL = new StepString("VAL_EL");
		public static readonly StepString siaMIN_LEN = new StepString("MIN_LEN");
		public static readonly StepString siaMAX_LEN = new StepString("MAX_LEN");
		public static readonly StepString siaMASK_VAL = new StepString("MASK_VAL");
		public static readonly StepString siaCOMMENT = new StepString("COMMENT");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		public static readonly StepString sipID_EL = new StepString("ID_EL");

		public static readonly StepString sicQ015FlkMpTypeMds = new StepString("Q015FlkMpTypeMds");

		#endregion
		
	} //end of Q015_FLK_MP
} //end of namespace IXRARIX.Entities
