using GEst.Description;

using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
namespace IXRARIX.Entities {
	/// <summary>
	///  Классификатор типов передаваемых данных
	/// </summary>
	[Serializable()]
	public class Q019_TYPE_DAT : IESDataObject, IFederalDictionary {

		#region Fields
		/// <summary>
		/// The values index Fields and must match the entity description. This dictionary holds
		/// only plain fields, with no links or child lists.
		/// </summary>
		public const string aQ019TypeDatID = "Q019TypeDatID";
		public const string aIDTYPED = "IDTYPED";
		public const string aNAMTYPED = "NAMTYPED";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";

		#endregion

		#region Object description
		public const string ObjectDescription = "Классификатор типов передаваемых данных";
		/// <summary>
		/// The public constructor and both factories use this literal; it must be identical in all
		/// three places.
		/// </summary>
		public const string _Entity = "IXRARIX.Q019_TYPE_DAT";
		public Q019_TYPE_DAT() : base("IXRARIX.Q019_TYPE_DAT") { }
		/// <summary>
		/// Lets KernelGetObject() create a copy that keeps this object's DataName.
		/// </summary>
		protected Q019_TYPE_DAT(string DataName) : base(DataName) { }
		protected Q019_TYPE_DAT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		#endregion

		#region Serialization
		/// <summary>
		/// Конструктор для сериализации
		/// </summary>
		/// <param name="info">Данные <see cref="SerializationInfo"/> для сериализации</param>
		/// <param name="context">Данные <see cref="StreamingContext"/> для сериализации</param>
		protected Q019_TYPE_DAT(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
		#region BaseObject methods
		/// <summary>
		/// The base class creates instances through these overrides. Each must return Q019_TYPE_DAT
		/// so that the GetInstance casts succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new Q019_TYPE_DAT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new Q019_TYPE_DAT(this.DataName); }
		#endregion
		
		#region Properties
		/// <summary>
		/// Классификатор типов передаваемых данных
		/// </summary>
		public GuidField Q019TypeDatID { get { return (GuidField)(Fields[aQ019TypeDatID]); } }
		/// <summary>
		/// код типа
		/// </summary>
		public StringField IDTYPED { get { return (StringField)(Fields[aIDTYPED]); } }
		/// <summary>
		/// наименование типа элемента
		/// </summary>
		public StringField NAMTYPED { get { return (StringField)(Fields[aNAMTYPED]); } }
		/// <summary>
		/// дата начала действия правила
		/// </summary>
		public DateTimeField DATEBEG { get { return (DateTimeField)(Fields[aDATEBEG]); } }
		/// <summary>
		/// дата окончания действия правила
		/// </summary>
		public DateTimeField DATEEND { get { return (DateTimeField)(Fields[aDATEEND]); } }


		#region instance methods
		/// <summary>
		/// Получить экземпляр <see cref="Q019_TYPE_DAT"/>
		/// </summary>
		/// <param name="isNew">Будет ли создаваемый объект новым</param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q019_TYPE_DAT"/></returns>
		public static Q019_TYPE_DAT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// The static BaseObject factory is used when no apartment is given; otherwise the
			// apartment creates the object.
			return (Q019_TYPE_DAT)(apartment==null ? GEst.Common.BaseObject.GetInstance(Q019_TYPE_DAT._Entity, isNew) : apartment.GetInstance(Q019_TYPE_DAT._Entity, isNew));
		}

		/// <summary>
		/// Получить экземпляр <see cref="Q019_TYPE_DAT"/>
		/// </summary>
		/// <param name="primaryKey">Первичный ключ <see cref="Q019_TYPE_DAT"/></param>
		/// <param name="apartment">Апартамент</param>
		/// <returns>Экземпляр <see cref="Q019_TYPE_DAT"/></returns>
		public static Q019_TYPE_DAT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by primary key. Because the parameter is object, a bool argument binds to the
			// overload above instead.
			return (Q019_TYPE_DAT)(apartment == null ? GEst.Common.BaseObject.GetInstance(Q019_TYPE_DAT._Entity, primaryKey) : apartment.GetInstance(Q019_TYPE_DAT._Entity, primaryKey));
		}
		#endregion
		#endregion
		
		#region Steps
		/// <summary>
		/// Each step name repeats a field-name constant. Renaming one without the other leaves
		/// expressions pointing at a missing field.
		/// </summary>
		public static readonly StepString siaQ019TypeDatID = new StepString("Q019TypeDatID");
		public static readonly StepString siaIDTYPED = new StepString("IDTYPED");
		public static readonly StepString siaNAMTYPED = new StepString("NAMTYPED");
		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		#endregion
		
	} //end of Q019_TYPE_DAT
} //end of namespace IXRARIX.Entities
