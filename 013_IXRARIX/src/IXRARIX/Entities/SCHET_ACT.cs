/*
 * Represents an act record as a named-field entity. Every property looks its field up in the
 * inherited Fields collection by one of the string constants below and casts it to a typed field,
 * so each constant must match a field name defined for IES.SCHET_ACT. The static GetInstance
 * overloads and the KernelGetObject overrides all yield SCHET_ACT objects. Initialize gives new
 * acts zero sums and a creation date, and GenerateNumber asks a numbering process for the next
 * sequence value.
 */
using System;
using System.Data;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// <para> Объект SCHET_ACT - "Акт приема счета реестра" описывает акт приема счета реестра </para>
	/// </summary>
	[Serializable]
	public class SCHET_ACT : IESDataObject
	{
		#region Константы аттрибутов
		/// <summary>
		/// Идентификатор
		/// </summary>
		public const string aSchetActID = "SchetActID";
		
		/// <summary>
		/// Сумма акта
		/// </summary>
		public const string aTotalCost = "TotalCost";

		/// <summary>
		/// Порядковый номер акта
		/// 
		/// </summary>
		public const string aNumber = "Number";
		
		/// <summary>
		/// Сумма выплаты
		/// </summary>
		public const string aPayOut = "PayOut";
		
		/// <summary>
		/// Дата выоставления
		/// </summary>
		public const string aCreateDate = "CreateDate";
		
		#endregion

		#region Константы pointer

		/// <summary>
		/// Ссылка на счет
		/// </summary>
		public const string pSchet = "Schet";
		
		#endregion

		#region Константы chield

		/// <summary>
		/// SCHET's FineSum and RetentionSum calculations read this child list and add up each
		/// item's non-null FineSum and RetentionSum; an act with no items gives 0.
		/// </summary>
		public const string cSchetActItems = "SchetActItems";
		public const string cSignedMessages = "SignedMessages";
		#endregion

		public const string ObjectDescription = "Акт приема счета реестра";

		public const string _Entity = "IES.SCHET_ACT";

		/// <summary>
		/// With no apartment the inherited static lookup is used; otherwise the object is created
		/// within that apartment. The cast throws if the entity name resolves to another type.
		/// </summary>
		public static SCHET_ACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_ACT) GetInstance(_Entity, isNew);
			}
			else
			{
				return (SCHET_ACT) apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Same routing as the overload above, but loads an existing object by primary key rather
		/// than creating one.
		/// </summary>
		public static SCHET_ACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (SCHET_ACT) GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SCHET_ACT) apartment.GetInstance(_Entity, primaryKey);
			}
		}

		/// <summary>
		/// Passes the same literal as _Entity, so the two must be changed together.
		/// </summary>
		public SCHET_ACT() : base("IES.SCHET_ACT")
		{
			// empty code
		}

		protected SCHET_ACT(string DataName) : base (DataName)
		{
			// empty code
		}

		protected SCHET_ACT(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
			// empty code
		}

		protected SCHET_ACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// empty code
		}

		/// <summary>
		/// Returns a new SCHET_ACT through the matching protected constructor, so objects built by
		/// the base through this hook have this type and its typed accessors work.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_ACT(od, apartment, pkValue);
		}

		/// <summary>
		/// Parameterless counterpart that reuses this instance's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new SCHET_ACT(base.DataName);
		}

		#region Поля аттрибутов. Связанные с аттрибутами

		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField SchetActID
		{
			get
			{
				return (GuidField)this.Fields[SCHET_ACT.aSchetActID];
			}
		}

		/// <summary>
		/// Сумма акта
		/// </summary>
		public DecimalField TotalCost
		{
			get
			{
				return (DecimalField)this.Fields[SCHET_ACT.aTotalCost];
			}
		}

		/// <summary>
		/// Порядковый номер акта
		/// 
		/// </summary>
		public IntField Number
		{
			get
			{
				return (IntField)this.Fields[SCHET_ACT.aNumber];
			}
		}

		/// <summary>
		/// Сумма выплаты
		/// </summary>
		public DecimalField PayOut
		{
			get
			{
				return (DecimalField)this.Fields[SCHET_ACT.aPayOut];
			}
		}

		/// <summary>
		/// Дата выоставления
		/// </summary>
		public DateTimeField CreateDate
		{
			get
			{
				return (DateTimeField)this.Fields[SCHET_ACT.aCreateDate];
			}
		}

		#endregion

		#region Поля аттрибутов. Не связанные с аттрибутами



		#endregion

		#region Поля pointer

		/// <summary>
		/// Ссылка на счет
		/// </summary>
		public SCHET Schet
		{
			get
			{
				// Returns null when no account is linked; the cast throws if the field holds
				// another kind of object.
				return (SCHET)this.Fields[SCHET_ACT.pSchet].Value;
			}
			set
			{
				this.Fields[SCHET_ACT.pSchet].Value = value;
			}
		}

		#endregion

		#region Поля link



		#endregion

		#region Поля chield



		public GEst.Common.Collections.ChildList SchetActItems
		{
			get
			{
				return (ChildList)this.Fields[cSchetActItems];
			}
		}


		public GEst.Common.Collections.ChildList SignedMessages
		{
			get
			{
				return (ChildList) this.Fields[cSignedMessages];
			}
		}




		#endregion

		#region StepString аттрибутов. Связанные с аттрибутами

		/// <summary>
		/// Идентификатор
		/// </summary>
		public static readonly StepString siaSchetActID = new StepString(SCHET_ACT.aSchetActID);

		/// <summary>
		/// Сумма акта
		/// </summary>
		public static readonly StepString siaTotalCost = new StepString(SCHET_ACT.aTotalCost);

		/// <summary>
		/// Порядковый номер акта
		/// 
		/// </summary>
		public static readonly StepString siaNumber = new StepString(SCHET_ACT.aNumber);

		/// <summary>
		/// Сумма выплаты
		/// </summary>
		public static readonly StepString siaPayOut = new StepString(SCHET_ACT.aPayOut);

		/// <summary>
		/// Дата выоставления
		/// </summary>
		public static readonly StepString siaCreateDate = new StepString(SCHET_ACT.aCreateDate);

		#endregion

		#region StepString аттрибутов. Не связанные с аттрибутами



		#endregion

		#region StepString pointer

		/// <summary>
		/// Ссылка на счет
		/// </summary>
		public static readonly StepString sipSchet = new StepString(SCHET_ACT.pSchet);

		#endregion

		#region StepString link



		#endregion

		#region StepString chield

		public static readonly StepString sicSchetActItems = new StepString(SCHET_ACT.cSchetActItems);

		public static readonly StepString sicSignedMessages = new StepString(SCHET_ACT.cSignedMessages);


		#endregion

		#region StepString вычисляемых аттрибутов



		#endregion

		#region Структура категории 






		#endregion
		#region Код SCHET_ACT, выводящийся перед инициализацией полей



		#endregion

		#region Код SCHET_ACT, выводящийся после инициализации полей 

		protected override void Initialize()
		{
			// Defaults are assigned before base.Initialize, the reverse of SCHET, which calls base
			// first; swapping the order changes whose assignments to these fields take effect
			// last.
			PayOut.Value = decimal.Zero;
			TotalCost.Value = decimal.Zero;
			// Takes the creation date from LocalConfiguration rather than directly from the system
			// clock.
			CreateDate.Value = LocalConfiguration.GetDateTime();
			base.Initialize();
		}

		/// <summary>
		/// Генерация следующего номера объекта с заданным типом
		/// </summary>
		public static int GenerateNumber(int entityid)
		{
			// The counter key combines the caller's id with the entity name, so each entityid gets
			// its own sequence; for example, 42 gives "42-IES.SCHET_ACT".
			return GenerateNumberProceses.Run(SCHET_ACT._Entity, $"{entityid}-{SCHET_ACT._Entity}");
		}

		#endregion

		#region Код SCHET_ACT, выводящийся после DataObject



		#endregion
	}
}
