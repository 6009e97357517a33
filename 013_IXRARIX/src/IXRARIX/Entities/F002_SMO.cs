using System;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Collections;
using System.Runtime.Serialization;
using GEst.Description;
using RaldaVia.Entities;
namespace IXRARIX.Entities {
	/// <summary>Единый реестр страховых медицинских организаций, осуществляющих деятельность в сфере обязательного медицинского страхования</summary>
	[Serializable()]
	public class F002_SMO : IESDataObject , IFederalDictionary {
		
		/// <summary>
		/// The constants are named after the ORG choice field and hold the values 1 and 2. Compare
		/// ORG against these names rather than against bare numbers, so that a change of value
		/// stays in one place.
		/// </summary>
		public static class _ORG {
			public  const int _1 = 1;
			public  const int _2 = 2;
		}
		
		// поля объекта
		/// <summary>ТФОМС ОКАТО</summary>
		public GEst.Common.Fields.StringField TF_OKATO {
			// Every field getter looks up Fields by its a-constant and casts the result. The
			// constant's text must match the field name stored for _Entity, or the lookup fails. A
			// field stored under that name with another field type throws InvalidCastException at
			// the cast.
			get { return (GEst.Common.Fields.StringField)this.Fields[aTF_OKATO]; }
		}
		/// <summary>Код СМО</summary>
		public GEst.Common.Fields.StringField SMOCOD {
			// The code of the company is a string field, so lookups by it compare text and not
			// numbers.
			get { return (GEst.Common.Fields.StringField)this.Fields[aSMOCOD]; }
		}
		/// <summary>Полное наименование СМО</summary>
		public GEst.Common.Fields.StringField NAM_SMOP {
			get { return (GEst.Common.Fields.StringField)this.Fields[aNAM_SMOP]; }
		}
		/// <summary>Краткое наименование СМО</summary>
		public GEst.Common.Fields.StringField NAM_SMOK {
			get { return (GEst.Common.Fields.StringField)this.Fields[aNAM_SMOK]; }
		}
		/// <summary>ИНН</summary>
		public GEst.Common.Fields.StringField INN {
			get { return (GEst.Common.Fields.StringField)this.Fields[aINN]; }
		}
		/// <summary>ОГРН</summary>
		public GEst.Common.Fields.StringField OGRN {
			get { return (GEst.Common.Fields.StringField)this.Fields[aOGRN]; }
		}
		/// <summary>КПП</summary>
		public GEst.Common.Fields.StringField KPP {
			get { return (GEst.Common.Fields.StringField)this.Fields[aKPP]; }
		}
		/// <summary>Почтовый индекс (юридического адреса)</summary>
		public GEst.Common.Fields.StringField INDEX_J {
			get { return (GEst.Common.Fields.StringField)this.Fields[aINDEX_J]; }
		}
		/// <summary>Юридический адрес</summary>
		public GEst.Common.Fields.StringField ADDR_J {
			get { return (GEst.Common.Fields.StringField)this.Fields[aADDR_J]; }
		}
		/// <summary>Фамилия руководителя</summary>
		public GEst.Common.Fields.StringField FAM_RUK {
			get { return (GEst.Common.Fields.StringField)this.Fields[aFAM_RUK]; }
		}
		/// <summary>Имя руководителя</summary>
		public GEst.Common.Fields.StringField IM_RUK {
			get { return (GEst.Common.Fields.StringField)this.Fields[aIM_RUK]; }
		}
		/// <summary>Отчество руководителя</summary>
		public GEst.Common.Fields.StringField OT_RUK {
			get { return (GEst.Common.Fields.StringField)this.Fields[aOT_RUK]; }
		}
		/// <summary>Телефоны для связи</summary>
		public GEst.Common.Fields.StringField PHONE {
			get { return (GEst.Common.Fields.StringField)this.Fields[aPHONE]; }
		}
		/// <summary>Телефон факса</summary>
		public GEst.Common.Fields.StringField FAX {
			get { return (GEst.Common.Fields.StringField)this.Fields[aFAX]; }
		}
		/// <summary>Адрес электронной почты</summary>
		public GEst.Common.Fields.StringField E_MAIL {
			get { return (GEst.Common.Fields.StringField)this.Fields[aE_MAIL]; }
		}
		/// <summary>Регистрационный номер в территориальном фонде ОМС</summary>
		public GEst.Common.Fields.StringField N_DOC {
			// Kept as text, so a registration number with letters or separators fits without
			// conversion.
			get { return (GEst.Common.Fields.StringField)this.Fields[aN_DOC]; }
		}
		/// <summary>Дата регистрации в территориальном фонде</summary>
		public GEst.Common.Fields.DateTimeField D_START {
			// D_START, DATA_E, D_BEGIN, D_END, DUVED and D_EDIT are the only DateTimeField
			// members. Every other scalar field here is a StringField, INN, OGRN and KPP included,
			// so leading zeros in these codes are kept as text.
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aD_START]; }
		}
		/// <summary>Дата ликвидации (окончания деятельности)</summary>
		public GEst.Common.Fields.DateTimeField DATA_E {
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aDATA_E]; }
		}
		/// <summary>Сайт в сети Интернет</summary>
		public GEst.Common.Fields.StringField WWW {
			get { return (GEst.Common.Fields.StringField)this.Fields[aWWW]; }
		}
		/// <summary>Дата взятия на учет в налоговом органе</summary>
		public GEst.Common.Fields.DateTimeField D_BEGIN {
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aD_BEGIN]; }
		}
		/// <summary>Дата снятия с учета в налоговом органе</summary>
		public GEst.Common.Fields.DateTimeField D_END {
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aD_END]; }
		}
		/// <summary>Основание прекращения деятельности</summary>
		public GEst.Common.Fields.StringField NAME_E {
			get { return (GEst.Common.Fields.StringField)this.Fields[aNAME_E]; }
		}
		/// <summary>Дата выдачи лицензии</summary>
		public GEst.Common.Fields.DateTimeField DUVED {
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aDUVED]; }
		}
		/// <summary>Дата внесения записи</summary>
		public GEst.Common.Fields.DateTimeField D_EDIT {
			get { return (GEst.Common.Fields.DateTimeField)this.Fields[aD_EDIT]; }
		}
		/// <summary>Почтовый индекс фактического адреса</summary>
		public GEst.Common.Fields.StringField INDEX_F {
			get { return (GEst.Common.Fields.StringField)this.Fields[aINDEX_F]; }
		}
		/// <summary>Фактический адрес</summary>
		public GEst.Common.Fields.StringField ADDR_F {
			get { return (GEst.Common.Fields.StringField)this.Fields[aADDR_F]; }
		}
		/// <summary>Признак плательщика налога на прибыль</summary>
		public GEst.Common.Fields.StringField NAL_P {
			get { return (GEst.Common.Fields.StringField)this.Fields[aNAL_P]; }
		}
		/// <summary>Код правовой формы</summary>
		public GEst.Common.Fields.IntField KOL_ZL {
			// An IntField, unlike the string fields around it, so comparisons and query values for
			// it must be integers.
			get { return (GEst.Common.Fields.IntField)this.Fields[aKOL_ZL]; }
		}
		/// <summary>Действующая</summary>
		public GEst.Common.Fields.BoolField IsActive {
			get { return (GEst.Common.Fields.BoolField)this.Fields[aIsActive]; }
		}
		/// <summary>ФИО руководителя в дательном падеже</summary>
		public GEst.Common.Fields.StringField ShortFIODative {
			// The name is held in a separate stored field. The getter reads it as it is and does
			// not build it from FAM_RUK, IM_RUK and OT_RUK, so these can differ if only one side
			// is updated.
			get { return (GEst.Common.Fields.StringField)this.Fields[aShortFIODative]; }
		}
		/// <summary>ФОМС или МОМС</summary>
		public GEst.Common.Fields.ChoiceField ORG {
			// This is the only choice field of the object. Its key constant is chORG rather than
			// an a-prefixed name, so a search for a-constants alone misses it.
			get { return (GEst.Common.Fields.ChoiceField)this.Fields[chORG]; }
		}
		
		// ссылочные поля и реестры к другим объектам
		/// <summary>Справочник лицензий страховых организаций</summary>
		public GEst.Common.Collections.ChildList SmoLicenses {
			// The licences are a child collection keyed by cSmoLicenses. The getter returns the
			// collection object from Fields rather than a copy, so changes made through it act on
			// the list held by this object.
			get { return (GEst.Common.Collections.ChildList)this.Fields[cSmoLicenses]; }
		}
		
		/// <summary>
		/// This reference field has no summary of its own. Its cache key is pOKOPF, whose summary
		/// reads ОКОПФ.
		/// </summary>
		public O005_OKOPF OKOPF {
			// The cast passes a null Value through as null, so a record without a legal form gives
			// null here. Any other non-O005_OKOPF value throws InvalidCastException.
			get { return (O005_OKOPF)this.Fields[pOKOPF].Value; }
			// The setter stores the value without checking its type. A wrong type only fails
			// later, when the getter casts it.
			set { this.Fields[pOKOPF].Value = value; }
		}
		
		// фабрики по созданию экземпляра класса
		public static F002_SMO GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// The static registry is used when no apartment is given, otherwise the apartment
			// creates the object, so objects of different apartments are built by different
			// owners. The result is cast to F002_SMO, so if the registry returns another type for
			// _Entity, the call throws InvalidCastException rather than returning null.
			return apartment == null? (F002_SMO)BaseObject.GetInstance(_Entity, isNew) : (F002_SMO)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// This overload is chosen only when the argument is typed as object or as a type other
		/// than bool. A literal true or false binds to the isNew overload above, so a boolean key
		/// value must be passed as object to reach this one.
		/// </summary>
		public static F002_SMO GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			return apartment == null? (F002_SMO)BaseObject.GetInstance(_Entity, primaryKey) : (F002_SMO)apartment.GetInstance(_Entity, primaryKey);
		}
		
		
		
		/// <summary>Расширенное описание объекта F002_SMO</summary>
		public const string ObjectDescription = @"Единый реестр страховых медицинских организаций, осуществляющих деятельность в сфере обязательного медицинского страхования";
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public const string _Entity = @"IXRARIX.F002_SMO";
		/// <summary>The register is keyed by the insurer's code SMOCOD (an invoice's PLAT names it).</summary>
		public const string _PrimaryKey = aSMOCOD;
		

		
		/// <summary>
		/// The public constructor always binds to _Entity, the name the factories and
		/// KernelGetObject also rely on.
		/// </summary>
		public F002_SMO() : base(_Entity) { }
		
		/// <summary>
		/// Lets a subclass or the framework bind the same fields to a data name other than _Entity.
		/// </summary>
		protected F002_SMO(string DataName) : base(DataName) { }
		
		/// <summary>
		/// Used only by KernelGetObject in this class, so the description, apartment and key reach
		/// the base unchanged.
		/// </summary>
		protected F002_SMO(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base (od, apartment, pkValue) { }
		
		/// <summary>
		/// Serialization constructor that pairs with the [Serializable] attribute. Deserialization
		/// looks up this exact signature, so removing it or changing its parameters breaks
		/// restoring saved objects.
		/// </summary>
		protected F002_SMO(SerializationInfo info, StreamingContext context) : base (info, context) { }
		
		/// <summary>
		/// The framework calls this override to build instances that carry a description, an
		/// apartment and a key. Returning F002_SMO here is what makes the casts in GetInstance
		/// succeed, so a subclass must override it again to get its own type back.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new F002_SMO(od, apartment, pkValue);
		}
		
		/// <summary>
		/// This copies DataName from the current object, so a copy of an instance built through the
		/// DataName constructor keeps that name instead of falling back to _Entity.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new F002_SMO(this.DataName);
		}
		
		// имена полей в кэше
		
		/// <summary>Имя кэша '</summary>
		public  const string aTF_OKATO = "TF_OKATO";
		
		/// <summary>Имя кэша '</summary>
		public  const string aSMOCOD = "SMOCOD";
		
		/// <summary>Имя кэша '</summary>
		public  const string aNAM_SMOP = "NAM_SMOP";
		
		/// <summary>Имя кэша '</summary>
		public  const string aNAM_SMOK = "NAM_SMOK";
		
		/// <summary>Имя кэша '</summary>
		public  const string aINN = "INN";
		
		/// <summary>Имя кэша '</summary>
		public  const string aOGRN = "OGRN";
		
		/// <summary>Имя кэша '</summary>
		public  const string aKPP = "KPP";
		
		/// <summary>Имя кэша '</summary>
		public  const string aINDEX_J = "INDEX_J";
		
		/// <summary>Имя кэша '</summary>
		public  const string aADDR_J = "ADDR_J";
		
		/// <summary>Имя кэша '</summary>
		public  const string aFAM_RUK = "FAM_RUK";
		
		/// <summary>Имя кэша '</summary>
		public  const string aIM_RUK = "IM_RUK";
		
		/// <summary>Имя кэша '</summary>
		public  const string aOT_RUK = "OT_RUK";
		
		/// <summary>Имя кэша '</summary>
		public  const string aPHONE = "PHONE";
		
		/// <summary>Имя кэша '</summary>
		public  const string aFAX = "FAX";
		
		/// <summary>Имя кэша '</summary>
		public  const string aE_MAIL = "E_MAIL";
		
		/// <summary>Имя кэша '</summary>
		public  const string aN_DOC = "N_DOC";
		
		/// <summary>Имя кэша '</summary>
		public  const string aD_START = "D_START";
		
		/// <summary>Имя кэша '</summary>
		public  const string aDATA_E = "DATA_E";
		
		/// <summary>Имя кэша '</summary>
		public  const string aWWW = "WWW";
		
		/// <summary>Имя кэша '</summary>
		public  const string aD_BEGIN = "D_BEGIN";
		
		/// <summary>Имя кэша '</summary>
		public  const string aD_END = "D_END";
		
		/// <summary>Имя кэша '</summary>
		public  const string aNAME_E = "NAME_E";
		
		/// <summary>Имя кэша '</summary>
		public  const string aDUVED = "DUVED";
		
		/// <summary>Имя кэша '</summary>
		public  const string aD_EDIT = "D_EDIT";
		
		/// <summary>Имя кэша '</summary>
		public  const string aINDEX_F = "INDEX_F";
		
		/// <summary>Имя кэша '</summary>
		public  const string aADDR_F = "ADDR_F";
		
		/// <summary>Имя кэша '</summary>
		public  const string aNAL_P = "NAL_P";
		
		/// <summary>Имя кэша '</summary>
		public  const string aKOL_ZL = "KOL_ZL";
		
		/// <summary>Имя кэша '</summary>
		public  const string aIsActive = "IsActive";
		
		/// <summary>Имя кэша '</summary>
		public  const string aShortFIODative = "ShortFIODative";
		
		/// <summary>Имя кэша '</summary>
		public  const string chORG = "ORG";
		
		/// <summary>Имя кэша 'ОКОПФ'</summary>
		public  const string pOKOPF = "OKOPF";
		
		/// <summary>Имя кэша 'Федеральный справочник ТФОМС'</summary>
		public  const string pF001Tfoms = "F001Tfoms";
		
		/// <summary>Имя кэша 'Справочник лицензий страховых организаций'</summary>
		public  const string cSmoLicenses = "SmoLicenses";
		
		
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaTF_OKATO = new GEst.Expression.StepString("TF_OKATO");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaSMOCOD = new GEst.Expression.StepString("SMOCOD");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaNAM_SMOP = new GEst.Expression.StepString("NAM_SMOP");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaNAM_SMOK = new GEst.Expression.StepString("NAM_SMOK");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaINN = new GEst.Expression.StepString("INN");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaOGRN = new GEst.Expression.StepString("OGRN");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaKPP = new GEst.Expression.StepString("KPP");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaINDEX_J = new GEst.Expression.StepString("INDEX_J");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaADDR_J = new GEst.Expression.StepString("ADDR_J");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaFAM_RUK = new GEst.Expression.StepString("FAM_RUK");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaIM_RUK = new GEst.Expression.StepString("IM_RUK");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaOT_RUK = new GEst.Expression.StepString("OT_RUK");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaPHONE = new GEst.Expression.StepString("PHONE");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaFAX = new GEst.Expression.StepString("FAX");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaE_MAIL = new GEst.Expression.StepString("E_MAIL");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaN_DOC = new GEst.Expression.StepString("N_DOC");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaD_START = new GEst.Expression.StepString("D_START");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaDATA_E = new GEst.Expression.StepString("DATA_E");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaWWW = new GEst.Expression.StepString("WWW");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaD_BEGIN = new GEst.Expression.StepString("D_BEGIN");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaD_END = new GEst.Expression.StepString("D_END");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaNAME_E = new GEst.Expression.StepString("NAME_E");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaDUVED = new GEst.Expression.StepString("DUVED");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaD_EDIT = new GEst.Expression.StepString("D_EDIT");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaINDEX_F = new GEst.Expression.StepString("INDEX_F");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaADDR_F = new GEst.Expression.StepString("ADDR_F");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaNAL_P = new GEst.Expression.StepString("NAL_P");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaKOL_ZL = new GEst.Expression.StepString("KOL_ZL");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaIsActive = new GEst.Expression.StepString("IsActive");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString siaShortFIODative = new GEst.Expression.StepString("ShortFIODative");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString sichORG = new GEst.Expression.StepString("ORG");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString sipOKOPF = new GEst.Expression.StepString("OKOPF");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString sipF001Tfoms = new GEst.Expression.StepString("F001Tfoms");
		
		/// <summary>Описание объекта 'F002_SMO'</summary>
		public static readonly GEst.Expression.StepString sicSmoLicenses = new GEst.Expression.StepString("SmoLicenses");
		
	}
}
