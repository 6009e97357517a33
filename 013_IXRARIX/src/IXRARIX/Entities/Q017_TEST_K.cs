using GEst.Description;

using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
namespace IXRARIX.Entities {
	/// <summary>
	///  Перечень категорий проверок ФЛК и МЭК
	/// </summary>
	[Serializable()]
	public class Q017_TEST_K : IESDataObject, IFederalDictionary {

		#region Fields
		/// <summary>
		/// These strings index Fields, so each has to match the entity description. This class has
		/// no links or child lists, only plain fields.
		/// </summary>
		public const string aQ017TestKID = "Q017TestKID";
		public const string aID_KTEST = "ID_KTEST";
		public const string aNAM_KTEST = "NAM_KTEST";
		public const string aCOMMENT = "COMMENT";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";

		#endregion

		#region Object description
		public const string ObjectDescription = "Перечень категорий проверок ФЛК и МЭК";
		/// <summary>
		/// Shared by the public constructor and both GetInstance overloads. All three must keep the
		/// same literal.
		/// </summary>
		public const string _Entity = "IXRARIX.Q017_TEST_K";
		public Q017_TEST_K() : base("IXRARIX.Q017_TEST_K") { }
		/// <summary>
		/// Lets KernelGetObject() create a copy that keeps this object's DataName rather than the
		/// default entity name.
		/// </summary>
		protected Q017_TEST_K(string DataName) : base(DataName) { }
		protected Q017_TEST_K(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		#endregion

		#region Serialization
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		/// <param name="info">Данные <see cref="SerializationInfo"/> для сериализации</param>
		/// <param name="context">Данные <see cref="StreamingContext"/> для сериализации</param>
		protected Q017_TEST_K(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
		#region BaseObject methods
		/// <summary>
		/// The base class builds instances through these overrides. They must return Q017_TEST_K
		/// for the casts in GetInstance to hold.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new Q017_TEST_K(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new Q017_TEST_K(this.DataName); }
		#endregion
		
		#region Properties
		/// <summary>
		/// Перечень категорий проверок ФЛК и МЭК
		/// </summary>
		public GuidField Q017TestKID { get { return (GuidField)(Fields[aQ017TestKID]); } }
		/// <summary>
		/// идентификатор категории проверки
		/// </summary>
		public StringField ID_KTEST { get { return (StringField)(Fields[aID_KTEST]); } }
		/// <summary>
		/// наименование категории проверки
		/// </summary>
		public StringField NAM_KTEST { get { return (StringField)(Fields[aNAM_KTEST]); } }
		/// <summary>
		/// комментарий о настройке проверки
		/// </summary>
		public StringField COMMENT { get { return (StringField)(Fields[aCOMMENT]); } }
		/// <summary>
		/// дата начала действия проверки
		/// </summary>
		public DateTimeField DATEBEG { get { return (DateTimeField)(Fields[aDATEBEG]); } }
		/// <summary>
		/// дата окончания действия правила ФЛК
		/// </summary>
		public DateTimeField DATEEND { get { return (DateTimeField)(Fields[aDATEEND]); } }


		#region instance methods
		/// <summary>
		/// Получить экземпляр <see cref="Q017_TEST_K"/>
		/// </summary>
		/// <param name="isNew">Будет ли создаваемый объект новым</param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q017_TEST_K"/></returns>
		public static Q017_TEST_K GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the static BaseObject factory is used; with one, the apartment
			// creates the object.
			return (Q017_TEST_K)(apartment==null ? GEst.Common.BaseObject.GetInstance(Q017_TEST_K._Entity, isNew) : apartment.GetInstance(Q017_TEST_K._Entity, isNew));
		}

		/// <summary>
		/// Получить экземпляр <see cref="Q017_TEST_K"/>
		/// </summary>
		/// <param name="primaryKey">Первичный ключ <see cref="Q017_TEST_K"/></param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q017_TEST_K"/></returns>
		public static Q017_TEST_K GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by primary key. A bool argument binds to the overload above instead, so the
			// key cannot be a bool typed as bool.
			return (Q017_TEST_K)(apartment == null ? GEst.Common.BaseObject.GetInstance(Q017_TEST_K._Entity, primaryKey) : apartment.GetInstance(Q017_TEST_K._Entity, primaryKey));
		}
		#endregion
		#endregion
		
		#region Steps
		/// <summary>
		/// Step names mirror the field-name constants. Renaming a field means renaming its step
		/// too.
		/// </summary>
		public static readonly StepString siaQ017TestKID = new StepString("Q017TestKID");
		public static readonly StepString siaID_KTEST = new StepString("ID_KTEST");
		public static readonly StepString siaNAM_KTEST = new StepString("NAM_KTEST");
		public static readonly StepString siaCOMMENT = new StepString("COMMENT");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		#endregion
		
	} //end of Q017_TEST_K
} //end of namespace IXRARIX.Entities
