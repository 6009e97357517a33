using GEst.Description;

using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
namespace IXRARIX.Entities {
	/// <summary>
	///  Описание правил заполнения элементов файлов информационного обмена при ведении персонифицированного учета сведений об оказанной медицинской помощи
	/// </summary>
	[Serializable()]
	public class Q018_DESCR_R : IESDataObject, IFederalDictionary {

		#region Fields
		/// <summary>
		/// Each value is a Fields key matching the entity description. Note that aID_EL here is a
		/// plain string field, unrelated to the linked ID_EL property of Q015 and Q016.
		/// </summary>
		public const string aQ018DescrRID = "Q018DescrRID";
		public const string aIDZAP = "IDZAP";
		public const string aID_EL = "ID_EL";
		public const string aDESC_E = "DESC_E";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aMXLEN_E = "MXLEN_E";
		public const string aNAME_E = "NAME_E";

		/// <summary>
		/// Three dictionary links. Each field's Value holds the linked object itself, so the
		/// properties below read and write Value.
		/// </summary>
		public const string pTYPE_D = "TYPE_D";
		public const string pTYPE_E = "TYPE_E";
		public const string pFORM_E = "FORM_E";

		#endregion

		#region Object description
		public const string ObjectDescription = "Описание правил заполнения элементов файлов информационного обмена при ведении персонифицированного учета сведений об оказанной медицинской помощи";
		/// <summary>
		/// The public constructor and both factories rely on this literal, so they must change
		/// together.
		/// </summary>
		public const string _Entity = "IXRARIX.Q018_DESCR_R";
		public Q018_DESCR_R() : base("IXRARIX.Q018_DESCR_R") { }
		/// <summary>
		/// Lets KernelGetObject() create a copy under this object's DataName.
		/// </summary>
		protected Q018_DESCR_R(string DataName) : base(DataName) { }
		protected Q018_DESCR_R(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		#endregion

		#region Serialization
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		/// <param name="info">Данные <see cref="SerializationInfo"/> для сериализации</param>
		/// <param name="context">Данные <see cref="StreamingContext"/> для сериализации</param>
		protected Q018_DESCR_R(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
		#region BaseObject methods
		/// <summary>
		/// The base class creates instances through these overrides. Returning any other type
		/// breaks the casts in GetInstance.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new Q018_DESCR_R(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new Q018_DESCR_R(this.DataName); }
		#endregion
		
		#region Properties
		/// <summary>
		/// Описание правил заполнения элементов файлов информационного обмена при ведении персонифицированного учета сведений об оказанной медицинской помощи
		/// </summary>
		public GuidField Q018DescrRID { get { return (GuidField)(Fields[aQ018DescrRID]); } }
		/// <summary>
		/// id правила
		/// </summary>
		public StringField IDZAP { get { return (StringField)(Fields[aIDZAP]); } }
		/// <summary>
		/// ссылка на ID элемента в справочнике T005_M005
		/// </summary>
		public StringField ID_EL { get { return (StringField)(Fields[aID_EL]); } }
		/// <summary>
		/// описание правила
		/// </summary>
		public StringField DESC_E { get { return (StringField)(Fields[aDESC_E]); } }
		/// <summary>
		/// дата начала действия правила
		/// </summary>
		public DateTimeField DATEBEG { get { return (DateTimeField)(Fields[aDATEBEG]); } }
		/// <summary>
		/// дата окончания действия правила
		/// </summary>
		public DateTimeField DATEEND { get { return (DateTimeField)(Fields[aDATEEND]); } }
		/// <summary>
		/// максимально допустимая длина элемента при формате элемента ; maxLength
		/// </summary>
		public StringField MXLEN_E { get { return (StringField)(Fields[aMXLEN_E]); } }
		/// <summary>
		/// наименование элемента файла информационного обмена при ведении персонифицированного учета сведений об оказанной медицинской помощи
		/// </summary>
		public StringField NAME_E { get { return (StringField)(Fields[aNAME_E]); } }

		/// <summary>
		/// классификатор типов передаваемых данных
		/// </summary>
		public Q019_TYPE_DAT TYPE_D
		{
			// A null Value returns null; any value that is not a Q019_TYPE_DAT throws
			// InvalidCastException on read. The setter does not check the type.
			get { return (Q019_TYPE_DAT)Fields[pTYPE_D].Value; }
			set { Fields[pTYPE_D].Value = value; }
		}
		/// <summary>
		/// тип элемента с точки зрения проверок разработанных jar-архивом
		/// </summary>
		public Q020_TYPE_EL TYPE_E
		{
			// Same rule for the Q020_TYPE_EL link: a null Value reads as null, and any other type
			// throws on read.
			get { return (Q020_TYPE_EL)Fields[pTYPE_E].Value; }
			set { Fields[pTYPE_E].Value = value; }
		}
		/// <summary>
		/// формат элемента ; версия ; тип элемента
		/// </summary>
		public Q021_FORM_EL FORM_E
		{
			// Same rule for the Q021_FORM_EL link: a null Value reads as null, and any other type
			// throws on read.
			get { return (Q021_FORM_EL)Fields[pFORM_E].Value; }
			set { Fields[pFORM_E].Value = value; }
		}


		#region instance methods
		/// <summary>
		/// Получить экземпляр <see cref="Q018_DESCR_R"/>
		/// </summary>
		/// <param name="isNew">Будет ли создаваемый объект новым</param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q018_DESCR_R"/></returns>
		public static Q018_DESCR_R GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes creation to the static BaseObject factory; otherwise the
			// apartment's own factory is used.
			return (Q018_DESCR_R)(apartment==null ? GEst.Common.BaseObject.GetInstance(Q018_DESCR_R._Entity, isNew) : apartment.GetInstance(Q018_DESCR_R._Entity, isNew));
		}

		/// <summary>
		/// Получить экземпляр <see cref="Q018_DESCR_R"/>
		/// </summary>
		/// <param name="primaryKey">Первичный ключ <see cref="Q018_DESCR_R"/></param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q018_DESCR_R"/></returns>
		public static Q018_DESCR_R GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument selects the isNew overload instead of this one, so bool primary keys
			// cannot be passed typed as bool.
			return (Q018_DESCR_R)(apartment == null ? GEst.Common.BaseObject.GetInstance(Q018_DESCR_R._Entity, primaryKey) : apartment.GetInstance(Q018_DESCR_R._Entity, primaryKey));
		}
		#endregion
		#endregion
		
		#region Steps
		/// <summary>
		/// Step names must stay equal to the field-name constants, including the three link names
		/// listed after the plain fields.
		/// </summary>
		public static readonly StepString siaQ018DescrRID = new StepString("Q018DescrRID");
		public static readonly StepString siaIDZAP = new StepString("IDZAP");
		public static readonly StepString siaID_EL = new StepString("ID_EL");
		public static readonly StepString siaDESC_E = new StepString("DESC_E");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");
		public static readonly StepString siaMXLEN_E = new StepString("MXLEN_E");
		public static readonly StepString siaNAME_E = new StepString("NAME_E");

		public static readonly StepString sipTYPE_D = new StepString("TYPE_D");
		public static readonly StepString sipTYPE_E = new StepString("TYPE_E");
		public static readonly StepString sipFORM_E = new StepString("FORM_E");
		#endregion
	} //end of Q018_DESCR_R
} //end of namespace IXRARIX.Entities
