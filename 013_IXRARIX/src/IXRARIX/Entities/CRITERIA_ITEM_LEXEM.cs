using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Entities;
using IXRARIX.Entities;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	#region Класс Критерий описываемый фильтром сущности CRITERIA_ITEM_LEXEM
	/// <summary>
	/// Rule written as a filter expression, with the expertise error it reports when it matches.
	/// </summary>
	[Serializable]
	public class CRITERIA_ITEM_LEXEM: CRITERIA_ITEM
	{
		public const string aCondition = "Condition";
		public const string aMakeCode = "MakeCode";
		public const string aDescriptionCondition = "DescriptionCondition";
		public const string aLinksCondition = "LinksCondition";
		public const string pExpertiseError = "ExpertiseError";
		
		public const string ObjectDescription = "Критерий описываемый фильтром";
		
		public const string _Entity = "IES.CRITERIA_ITEM_LEXEM";
		
		/// <summary>
		/// Создание пустой сущности
		/// </summary>
		public CRITERIA_ITEM_LEXEM() : base("IES.CRITERIA_ITEM_LEXEM"){
		}

		protected CRITERIA_ITEM_LEXEM(string DataName) : base(DataName){
		}
		
		/// <summary>
		/// Создание нового объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <param name="pkValue">Значение первой части первичного ключа (первичный ключ - единственное поле)</param>
		protected CRITERIA_ITEM_LEXEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){
		}


		protected CRITERIA_ITEM_LEXEM(SerializationInfo info, StreamingContext context) : base(info, context){
		}


		/// <summary>
		/// Returns this subtype so items loaded through the base list keep their filter kind.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue){
			return new CRITERIA_ITEM_LEXEM(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject(){
			return new CRITERIA_ITEM_LEXEM(DataName);
		}
	
		
		/// <summary>
		/// Условие идентификации ошибки в виде лексемы
		/// </summary>
		public StringField Condition {
			get{
				return (StringField)Fields[aCondition];
			}
		}
			
		/// <summary>
		/// Признак необходимости генерации кода
		/// </summary>
		public BoolField MakeCode {
			get{
				return (BoolField)Fields[aMakeCode];
			}
		}
			
		/// <summary>
		/// Человекопонятноге описания условия применения
		/// </summary>
		public StringField DescriptionCondition {
			get{
				return (StringField)Fields[aDescriptionCondition];
			}
		}
			
		/// <summary>
		/// Связная строка использованных переменных для указания пути для вычисления
		/// </summary>
		public StringField LinksCondition {
			get{
				return (StringField)Fields[aLinksCondition];
			}
		}

		/// <summary>
		/// Ошибка для экспертизы
		/// </summary>
		public EXPERTISE_ERROR ExpertiseError {
			get{
				return (EXPERTISE_ERROR)Fields[pExpertiseError].Value;
			}
			set{
				Fields[pExpertiseError].Value = value;
			}
		}
		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   (NEW ИЛИ GET)
		/// </summary>
		/// <param name="isNew">Объект будет создан методом New, иначе методом Get</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM_LEXEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (CRITERIA_ITEM_LEXEM) GetInstance(CRITERIA_ITEM_LEXEM._Entity, isNew);
			return (CRITERIA_ITEM_LEXEM) apartment.GetInstance(CRITERIA_ITEM_LEXEM._Entity, isNew);
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   При помощи GET
		/// </summary>
		/// <param name="primaryKey">Значения первичного ключа</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_ITEM_LEXEM GetInstance(object primaryKey,Apartment apartment = null)
		{
			if (apartment == null)
				return (CRITERIA_ITEM_LEXEM) GetInstance(CRITERIA_ITEM_LEXEM._Entity,primaryKey);
			return (CRITERIA_ITEM_LEXEM) apartment.GetInstance(CRITERIA_ITEM_LEXEM._Entity,primaryKey);;
		}

		/// <summary>
		/// New filter rules start with no code generation; validation requires it for filters that
		/// cannot be evaluated directly.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			MakeCode.Value = false;
		}

		/// <summary>
		/// A condition that parses to a lexem which cannot be evaluated must have MakeCode set; an
		/// empty condition skips the check.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection ret = base.InternalValidate(context);
			
			if (!Condition.IsEmpty)
			{
				Lexem lexem;
				// Condition holds a lexem serialized as XML text, the same form read by the
				// group's CompiledCondition.
				lexem = (Lexem)XmlHRSerializer.ReadString(Condition.Value);
				if (!lexem.CanEvaluate)
				{
					if (!MakeCode.Value)
					{
						ret[this,siaMakeCode] = "Обязательно для данного фильтра";
					}
				}
				
			}
			
			return ret;
		}

		#region Steps
		
		public static readonly StepString siaCondition = new StepString("Condition");
		
		public static readonly StepString siaMakeCode = new StepString("MakeCode");
		
		public static readonly StepString siaDescriptionCondition = new StepString("DescriptionCondition");
		
		public static readonly StepString siaLinksCondition = new StepString("LinksCondition");
		
		public static readonly StepString sipExpertiseError = new StepString("ExpertiseError");
		#endregion
	}
	
	#endregion
}
