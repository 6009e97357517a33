using System;
using System.Data.Common;
using System.Runtime.Serialization;
using GEst;
using Hst = GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;

namespace IXRARIX.Entities
{
	/// <summary>
	/// IES.FOMS_UEC_MESSAGE: 
	/// <para>
	/// Сообщение об изменении статуса УЭК
	/// </para>
	/// </summary>
	[Serializable]
	public class FOMS_UEC_MESSAGE : FOMS_MESSAGE
	{
		#region Constants

		/// <summary>
		/// PID3CX1
		/// </summary>
		public const string aPID3CX1 = "PID3CX1";
		/// <summary>
		/// PID3CX4HD1
		/// </summary>
		public const string aPID3CX4HD1 = "PID3CX4HD1";
		/// <summary>
		/// IN13CX1
		/// </summary>
		public const string aIN13CX1 = "IN13CX1";
		/// <summary>
		/// IN13CX5
		/// </summary>
		public const string aIN13CX5 = "IN13CX5";
		/// <summary>
		/// IN112
		/// </summary>
		public const string aIN112 = "IN112";
		/// <summary>
		/// IN113
		/// </summary>
		public const string aIN113 = "IN113";
		/// <summary>
		/// IN115
		/// </summary>
		public const string aIN115 = "IN115";
		/// <summary>
		/// IN136
		/// </summary>
		public const string aIN136 = "IN136";
		/// <summary>
		/// IN145
		/// </summary>
		public const string aIN145 = "IN145";
		/// <summary>
		/// ErrorMessage
		/// </summary>
		public const string aErrorMessage = "ErrorMessage";
		/// <summary>
		/// Insured
		/// </summary>
		public const string pInsured = "Insured";
		/// <summary>
		/// Имя Entity	
		/// </summary>
		public new const string ObjectDescription = "Сообщение об изменении статуса УЭК";

		/// <summary>
		/// Сущность
		/// </summary>
		public new const string _Entity = "IES.FOMS_UEC_MESSAGE";
		#endregion

		#region Схема

		#endregion	
	
		#region Constructors

		/// <summary>
		///  Конструктор для создания новых объявлений
		/// </summary>
		public FOMS_UEC_MESSAGE() : base("IES.FOMS_UEC_MESSAGE") { }	

		/// <summary>
		/// Конструктор для наследников. Для работы с дополнительными полями
		/// </summary>
		protected FOMS_UEC_MESSAGE(string DataName) : base(DataName) { }
		/// <summary>
		/// Конструктор
		/// </summary>
		protected FOMS_UEC_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue) {}
		/// <summary>
		/// Конструктор для Generic сериализации
		/// </summary>
		protected FOMS_UEC_MESSAGE(SerializationInfo info, StreamingContext context) : base(info,context){}

		/// <summary>
		/// Must return this class rather than a base type, so objects the kernel builds for an
		/// apartment and key are FOMS_UEC_MESSAGE and the casts in GetInstance succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new FOMS_UEC_MESSAGE(od,apartment ,pkValue); }

		/// <summary>
		/// Passes DataName rather than _Entity, so a subclass built through the string constructor
		/// keeps its own entity name. The object is still this class, so such a subclass has to
		/// override both factories again.
		/// </summary>
		protected override BaseObject KernelGetObject() { return new FOMS_UEC_MESSAGE(DataName); }

		#endregion	
		

		#region Поля объекта
		/// <summary>
		/// PID3CX1
		/// </summary>
		public StringField PID3CX1 { get => (StringField)Fields[aPID3CX1]; }
									 
		/// <summary>
		/// PID3CX4HD1
		/// </summary>
		public StringField PID3CX4HD1 { get => (StringField)Fields[aPID3CX4HD1]; }
									 
		/// <summary>
		/// IN13CX1
		/// </summary>
		public StringField IN13CX1 { get => (StringField)Fields[aIN13CX1]; }
									 
		/// <summary>
		/// IN13CX5
		/// </summary>
		public StringField IN13CX5 { get => (StringField)Fields[aIN13CX5]; }
									 
		/// <summary>
		/// IN112
		/// </summary>
		public DateTimeField IN112 { get => (DateTimeField)Fields[aIN112]; }
									 
		/// <summary>
		/// IN113
		/// </summary>
		public DateTimeField IN113 { get => (DateTimeField)Fields[aIN113]; }
									 
		/// <summary>
		/// IN115
		/// </summary>
		public StringField IN115 { get => (StringField)Fields[aIN115]; }
									 
		/// <summary>
		/// IN136
		/// </summary>
		public StringField IN136 { get => (StringField)Fields[aIN136]; }
									 
		/// <summary>
		/// IN145
		/// </summary>
		public StringField IN145 { get => (StringField)Fields[aIN145]; }
									 
		/// <summary>
		/// ErrorMessage
		/// </summary>
		public StringField ErrorMessage { get => (StringField)Fields[aErrorMessage]; }
									 
		/// <summary>
		/// Insured
		/// </summary>
		public INSURED Insured
		{
			// Direct cast: an unset reference comes back as null, and a stored value of any other
			// type throws InvalidCastException.
			get => (INSURED)Fields[pInsured].Value;
			// The INSURED parameter type keeps other classes out of the field through this
			// property, which is what the getter's cast relies on.
			set => Fields[pInsured].Value = value;
		}
									 

		#endregion


		#region Методы

		/// <summary>
		/// Получить экземпляр объавления
		/// </summary>
		/// <param name="isNew">Признак нового объявления, true - новое</param>
		/// <param name="apartment">Квартира.</param>
		public static FOMS_UEC_MESSAGE GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// A null apartment goes through the shared BaseObject registry; otherwise the instance
			// belongs to the given apartment. A call with a bool argument binds to this overload,
			// so a key that is a bool must be passed typed as object to reach the key lookup.
			if(apartment == null)
				return (FOMS_UEC_MESSAGE)BaseObject.GetInstance(_Entity, isNew);
			else
	return (FOMS_UEC_MESSAGE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Получить экземпляр объавления по ключу
		/// </summary>
		/// <param name="primaryKey">Ключевое поле Entity</param>
		/// <param name="apartment">Квартира.</param>
		public static FOMS_UEC_MESSAGE GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Lookup by key. The cast throws if the registry yields an object of another class
			// under this entity name.
			if(apartment == null)
				return (FOMS_UEC_MESSAGE)BaseObject.GetInstance(_Entity, primaryKey);
			else
	return (FOMS_UEC_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		/// <inheritdoc />
		protected override void Initialize()
		{
			// Base initialisation runs first, so the type code set below is the last value
			// written. Swapping the two lines could let the base overwrite it.
			base.Initialize();
			// Stamps type code 13 on this message kind.
			MessageType.Value = 13;
		}
				
		
		#region Hst expression operands
		/// <summary>
		/// PID3CX1
		/// </summary>
		public static readonly Hst.StepString
			siaPID3CX1 = new Hst.StepString(aPID3CX1);

		/// <summary>
		/// PID3CX4HD1
		/// </summary>
		public static readonly Hst.StepString
			siaPID3CX4HD1 = new Hst.StepString(aPID3CX4HD1);

		/// <summary>
		/// IN13CX1
		/// </summary>
		public static readonly Hst.StepString
			siaIN13CX1 = new Hst.StepString(aIN13CX1);

		/// <summary>
		/// IN13CX5
		/// </summary>
		public static readonly Hst.StepString
			siaIN13CX5 = new Hst.StepString(aIN13CX5);

		/// <summary>
		/// IN112
		/// </summary>
		public static readonly Hst.StepString
			siaIN112 = new Hst.StepString(aIN112);

		/// <summary>
		/// IN113
		/// </summary>
		public static readonly Hst.StepString
			siaIN113 = new Hst.StepString(aIN113);

		/// <summary>
		/// IN115
		/// </summary>
		public static readonly Hst.StepString
			siaIN115 = new Hst.StepString(aIN115);

		/// <summary>
		/// IN136
		/// </summary>
		public static readonly Hst.StepString
			siaIN136 = new Hst.StepString(aIN136);

		/// <summary>
		/// IN145
		/// </summary>
		public static readonly Hst.StepString
			siaIN145 = new Hst.StepString(aIN145);

		/// <summary>
		/// ErrorMessage
		/// </summary>
		public static readonly Hst.StepString
			siaErrorMessage = new Hst.StepString(aErrorMessage);

		/// <summary>
		/// Insured
		/// </summary>
		public static readonly Hst.StepString
			sipInsured = new Hst.StepString(pInsured);

		#endregion
	}
}
