using GEst.Description;

using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
namespace IXRARIX.Entities {
	/// <summary>
	///  Перечень проверок автоматизированной поддержки МЭК в ИС ведения персонифицированного учета сведений об оказанной медицинской помощи
	/// </summary>
	[Serializable()]
	public class Q016_MEK_MP : IESDataObject, IFederalDictionary {

		#region Fields
		/// <summary>
		/// The values are Fields keys and must match the entity description exactly. A renamed
		/// constant that still compiles fails only at run time, on the first property read.
		/// </summary>
		public const string aQ016MekMpID = "Q016MekMpID";
		public const string aID_TEST = "ID_TEST";
		public const string aDESC_TEST = "DESC_TEST";
		public const string aNSI_OBJ = "NSI_OBJ";
		public const string aNSI_EL = "NSI_EL";
		public const string aUSL_TEST = "USL_TEST";
		public const string aVAL_EL = "VAL_EL";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";

		/// <summary>
		/// The link keeps the referenced Q018_DESCR_R object in the field's Value. ID_EL therefore
		/// reads and writes Value rather than the field itself.
		/// </summary>
		public const string pID_EL = "ID_EL";

		/// <summary>
		/// This child list is the field object itself. The property casts Fields[cQ016MekMpTypeMds]
		/// directly, unlike the linked property above.
		/// </summary>
		public const string cQ016MekMpTypeMds = "Q016MekMpTypeMds";

		#endregion

		#region Object description
		public const string ObjectDescription = "Перечень проверок автоматизированной поддержки МЭК в ИС ведения персонифицированного учета сведений об оказанной медицинской помощи";
		/// <summary>
		/// The public constructor and both factories use this same literal. Changing one without
		/// the others makes the factories return objects of another description.
		/// </summary>
		public const string _Entity = "IXRARIX.Q016_MEK_MP";
		/// <summary>
		/// Конструктор класса <see cref="Q016_MEK_MP"/>
		/// </summary>
		public Q016_MEK_MP() : base("IXRARIX.Q016_MEK_MP") { }
		/// <summary>
		/// Used by the parameterless KernelGetObject so that a copy is created under the caller's
		/// DataName, not the default entity name.
		/// </summary>
		protected Q016_MEK_MP(string DataName) : base(DataName) { }
		protected Q016_MEK_MP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		#endregion

		#region Serialization
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		/// <param name="info">Данные <see cref="SerializationInfo"/> для сериализации</param>
		/// <param name="context">Данные <see cref="StreamingContext"/> для сериализации</param>
		protected Q016_MEK_MP(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
		#region BaseObject methods
		/// <summary>
		/// Called by the base class to create instances. Each override has to return Q016_MEK_MP,
		/// or the casts in GetInstance fail.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new Q016_MEK_MP(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new Q016_MEK_MP(this.DataName); }
		#endregion
		
		#region Properties
		/// <summary>
		/// Перечень проверок автоматизированной поддержки МЭК в ИС ведения персонифицированного учета сведений об оказанной медицинской помощи
		/// </summary>
		public GuidField Q016MekMpID { get { return (GuidField)(Fields[aQ016MekMpID]); } }
		/// <summary>
		/// идентификатор правила
		/// </summary>
		public StringField ID_TEST { get { return (StringField)(Fields[aID_TEST]); } }
		/// <summary>
		/// наименование правила
		/// </summary>
		public StringField DESC_TEST { get { return (StringField)(Fields[aDESC_TEST]); } }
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
			// Only null or a Q016-linked Q018_DESCR_R value passes this cast; anything else stored
			// in the field throws when read.
			get { return (Q018_DESCR_R)Fields[pID_EL].Value; }
			set { Fields[pID_EL].Value = value; }
		}

		public GEst.Common.Collections.ChildList Q016MekMpTypeMds {
			get {
				return (GEst.Common.Collections.ChildList)(Fields[cQ016MekMpTypeMds]); }
		}

		#region instance methods
		/// <summary>
		/// Получить экземпляр <see cref="Q016_MEK_MP"/>
		/// </summary>
		/// <param name="isNew">Будет ли создаваемый объект новым</param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q016_MEK_MP"/></returns>
		public static Q016_MEK_MP GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment selects the static BaseObject factory; otherwise creation goes
			// through the given apartment.
			return (Q016_MEK_MP)(apartment==null ? GEst.Common.BaseObject.GetInstance(Q016_MEK_MP._Entity, isNew) : apartment.GetInstance(Q016_MEK_MP._Entity, isNew));
		}

		/// <summary>
		/// Получить экземпляр <see cref="Q016_MEK_MP"/>
		/// </summary>
		/// <param name="primaryKey">Первичный ключ <see cref="Q016_MEK_MP"/></param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q016_MEK_MP"/></returns>
		public static Q016_MEK_MP GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Overload choice depends on the static type: a bool key picks the isNew overload,
			// while a boxed bool passed as object reaches this one.
			return (Q016_MEK_MP)(apartment == null ? GEst.Common.BaseObject.GetInstance(Q016_MEK_MP._Entity, primaryKey) : apartment.GetInstance(Q016_MEK_MP._Entity, primaryKey));
		}
		#endregion
		#endregion
		
		#region Steps
		/// <summary>
		/// Each step name must equal the matching field-name constant above. Expressions built from
		/// a stale step address a field that does not exist.
		/// </summary>
		public static readonly StepString siaQ016MekMpID = new StepString("Q016MekMpID");
		public static readonly StepString siaID_TEST = new StepString("ID_TEST");
		public static readonly StepString siaDESC_TEST = new StepString("DESC_TEST");
		public static readonly StepString siaNSI_OBJ = new StepString("NSI_OBJ");
		public static readonly StepString siaNSI_EL = new StepString("NSI_EL");
		public static readonly StepString siaUSL_TEST = new StepString("USL_TEST");
		public static readonly StepString siaVAL_EL = new StepString("VAL_EL");
		public static readonly StepString siaCOMMENT = new StepString("COMMENT");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		public static readonly StepString sipID_EL = new StepString("ID_EL");

		public static readonly StepString sicQ016MekMpTypeMds = new StepString("Q016MekMpTypeMds");

		#endregion
		
	} //end of Q016_MEK_MP

} //end of namespace IXRARIX.Entities
