using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	///  Условие применения коэффицента
	///	<para>Служебный класс IES.COEFFICIENT_LEXEM</para>
	/// <para>Постоянное имя класса IES.COEFFICIENT_LEXEM</para>
	/// 
	/// </summary>
	[Serializable()]
	public class COEFFICIENT_LEXEM : IESDataObject
	{
		/// <summary>
		/// Field keys for Fields[...]; each must match the attribute name in the entity
		/// description.
		/// </summary>
		public const string aCoefficientLexemID = "CoefficientLexemID";
		public const string aCondition = "Condition";
		public const string aCode = "Code";
		public const string aName = "Name";
		public const string aEditDate = "EditDate";
		public const string pEntities = "Entities";
		public const string ObjectDescription = "Условие применения коэффицента";
		public const string _Entity = "IES.COEFFICIENT_LEXEM";

		/// <summary>
		/// Инициализирует новый экземпляр класса COEFFICIENT_LEXEM.
		/// <para> Вызывает базовый конструктор по DataName</para>
		/// </summary>
		public COEFFICIENT_LEXEM()
			: base("IES.COEFFICIENT_LEXEM")
		{
		}
		
		/// <summary>
		/// Used by KernelGetObject() to make an empty copy under this instance's DataName.
		/// </summary>
		protected COEFFICIENT_LEXEM(string DataName)
			: base(DataName)
		{
		}
		
		
		/// <summary>
		/// Framework constructor for an instance bound to an apartment and key.
		/// </summary>
		protected COEFFICIENT_LEXEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		
		
		/// <summary>
		/// Deserialization constructor required by the Serializable attribute.
		/// </summary>
		protected COEFFICIENT_LEXEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		
		/// <summary>
		/// Для внутреннего использования.
		/// <para>Создает дочерний исходя из имеющегося экземпляра</para>
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new COEFFICIENT_LEXEM(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new COEFFICIENT_LEXEM(DataName);
		}
		
		/// <summary>
		/// CoefficientLexemID
		/// <para>Поле основного ключа</para>
		/// <para>Имя атрибута = CoefficientLexemID</para>
		/// <para>Постоянное имя атрибута = CoefficientLexemID</para>
		/// </summary>
		public GuidField CoefficientLexemID { get { return (GuidField)Fields[aCoefficientLexemID]; } }
		
		/// <summary>
		/// Condition
		/// <para>Пользовательское имя атрибута = Условие применения</para>
		/// <para>Имя атрибута = Condition</para>
		/// <para>Постоянное имя атрибута = Condition</para>
		/// </summary>
		public StringField Condition { get { return (StringField)Fields[aCondition]; } }
		
		/// <summary>
		/// Code
		/// <para>Пользовательское имя атрибута = Код </para>
		/// <para>Имя атрибута = Code</para>
		/// <para>Постоянное имя атрибута = Code</para>
		/// </summary>
		public StringField Code { get { return (StringField)Fields[aCode]; } }
		
		/// <summary>
		/// Name
		/// <para>Пользовательское имя атрибута = Название условия</para>
		/// <para>Имя атрибута = Name</para>
		/// <para>Постоянное имя атрибута = Name</para>
		/// </summary>
		public StringField Name { get { return (StringField)Fields[aName]; } }
		
		/// <summary>
		/// EditDate
		/// <para>Пользовательское имя атрибута = Дата модификации</para>
		/// <para>Имя атрибута = EditDate</para>
		/// <para>Постоянное имя атрибута = EditDate</para>
		/// </summary>
		public DateTimeField EditDate { get { return (DateTimeField)Fields[aEditDate]; } }
		/// <summary>
		/// Entities
		/// <para>Пользовательское имя связи = </para>
		/// <para>Постоянное имя связи = Entities</para>
		/// <para>Внешняя сущность = RaldaVia.ENTITIES</para>
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			// An unset relation returns null; the cast fails on any other entity type.
			get { return (RaldaVia.Entities.ENTITIES)Fields[pEntities].Value; }
			set { Fields[pEntities].Value = value; }
		}
		
		
		/// <summary>
		/// Получить экземпляр COEFFICIENT_LEXEM
		/// </summary>
		/// <param name="isNew">Создавать новый экземпляр</param>
		/// <param name="apartment">Базовый объект для создания</param>
		public static COEFFICIENT_LEXEM GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// With no apartment the global factory is used; otherwise the instance belongs to the
			// given apartment.
			if (apartment==null)
			return (COEFFICIENT_LEXEM)BaseObject.GetInstance(_Entity, isNew);
			else
			return (COEFFICIENT_LEXEM)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Loads an existing condition by its key.
		/// </summary>
		public static COEFFICIENT_LEXEM GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment==null)
			return (COEFFICIENT_LEXEM)BaseObject.GetInstance(_Entity, primaryKey);
			else
			return (COEFFICIENT_LEXEM)apartment.GetInstance(_Entity, primaryKey);
		}
		
		
		protected override void Initialize()
		{
			// Base initialization runs first so the date below is not overwritten.
			base.Initialize();
			
			// The modification date starts as the creation time; no other default is set, so
			// Entities stays unset until assigned.
			EditDate.Value = LocalConfiguration.GetDateTime();
		}
		
		/// <summary>
		/// Получить список атрибутов, необходимых для данной операции (проверка, копирование и т.п.).
		/// </summary>
		/// <returns>Список атрибутов.</returns>
		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
		{
			// Adds only to the copy context; validation uses the base list alone, since this class
			// adds no checks of its own.
			PathsCollection retVal = base.GetRequiredAttributes(context);
			if (context is RaldaVia.Common.CopyFieldsContext)
			{
				
				// This list is also nested into the copy lists of both tariffs and coefficients,
				// so removing a field here stops it being copied from either.
				retVal.Add(siaCondition);
				retVal.Add(siaCode);
				retVal.Add(siaName);
				retVal.Add(sipEntities);
			}
			return retVal;
		}
		
		#region Имена атрибутов в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>CoefficientLexemID</summary>
		public static readonly StepString siaCoefficientLexemID = new StepString(aCoefficientLexemID);
		/// <summary>Condition</summary>
		public static readonly StepString siaCondition = new StepString(aCondition);
		/// <summary>Code</summary>
		public static readonly StepString siaCode = new StepString(aCode);
		/// <summary>Name</summary>
		public static readonly StepString siaName = new StepString(aName);
		/// <summary>EditDate</summary>
		public static readonly StepString siaEditDate = new StepString(aEditDate);
		#endregion

		
		#region Имена связей в виде объектов для параметра SourceAttribute ValueHandler
		/// <summary>Entities</summary>
		public static readonly StepString sipEntities = new StepString(pEntities);
		#endregion

	}
}
