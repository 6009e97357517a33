/*
 * Defines the criteria group entity: typed properties read and write named slots in the inherited
 * Fields collection, and the static StepString fields name the same attributes for building paths.
 * GetInstance creates or fetches an instance either through a given apartment or through the base
 * static lookup. GetRequiredAttributes and GetCriteriaPathCollection build path sets that cover
 * the group's own attributes and, through the CriteriaItems child list with StepAs casts,
 * attributes that exist only on item subtypes. InternalValidate enforces cross-field rules.
 * CompiledCondition parses the Condition string into a Lexem on first use and caches it in a
 * private field.
 */
using System;
using System.Runtime.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;

using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Entities;
using GEst;
using IXRARIX.Entities;

namespace IXRARIX.Entities
{
	#region Класс Группа критериев сущности CRITERIA_GROUP
	[Serializable]
	public class CRITERIA_GROUP: IESDataObject
	{
		/// <summary>
		/// These strings are the keys used to index Fields, and the same literals appear again in
		/// the StepString fields below, so renaming an attribute means changing both places.
		/// </summary>
		public const string aCriteriaGroupID = "CriteriaGroupID";
		public const string aName = "Name";
		public const string aCondition = "Condition";
		public const string aPriority = "Priority";
		public const string aIsActive = "IsActive";
		public const string aLexemExpertiseType = "LexemExpertiseType";
		public const string chExpertiseType = "ExpertiseType";
		public const string pEntities = "Entities";
		public const string pItemEntity = "ItemEntity";
		public const string pF006ControlType = "F006ControlType";
		public const string cCriteriaItems = "CriteriaItems";
		
		public const string ObjectDescription = "Группа критерий";
		
		/// <summary>
		/// The parameterless constructor repeats this literal instead of using the constant, so the
		/// two must stay equal.
		/// </summary>
		public const string _Entity = "IES.CRITERIA_GROUP";
		/// <summary>
		/// Used as the process name of the first menu command registered in DefineCommands.
		/// </summary>
		public const string ExportToUpdate = "ExportCriteriaCroupEntity";
		
		/// <summary>
		/// Создание пустой сущности
		/// </summary>
		public CRITERIA_GROUP() : base("IES.CRITERIA_GROUP")
		{
		}

		/// <summary>
		/// KernelGetObject() calls this with the current DataName, so a copy made through it keeps
		/// the data name of the object it came from.
		/// </summary>
		protected CRITERIA_GROUP(string DataName) : base(DataName) 
		{
		}
		
		/// <summary>
		/// Создание нового объекта
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Квартира</param>
		/// <param name="pkValue">Значение первой части первичного ключа (первичный ключ - единственное поле)</param>
		protected CRITERIA_GROUP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}


		/// <summary>
		/// The deserialization constructor only forwards to the base, which restores the field
		/// values.
		/// </summary>
		protected CRITERIA_GROUP(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}


		/// <summary>
		/// Both factory overrides return CRITERIA_GROUP, so objects the base builds through them
		/// come back as this type and not as a plain base object.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CRITERIA_GROUP(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new CRITERIA_GROUP(DataName);
		}
	
		
		/// <summary>
		/// Идентификатор
		/// </summary>
		public GuidField CriteriaGroupID 
		{
			get
			{
				// The cast throws InvalidCastException if the stored field is not a GuidField. The
				// other typed field getters behave the same way for their own field types.
				return (GuidField)Fields[aCriteriaGroupID];
			}
		}
			
		/// <summary>
		/// Наименование
		/// </summary>
		public StringField Name 
		{
			get
			{
				return (StringField)Fields[aName];
			}
		}
			
		/// <summary>
		/// Условие выборки для быстрого выбора критерия подходящего для услуги
		/// </summary>
		public StringField Condition 
		{
			get
			{
				return (StringField)Fields[aCondition];
			}
		}
			
		/// <summary>
		/// Приоритет
		/// </summary>
		public IntField Priority 
		{
			get
			{
				return (IntField)Fields[aPriority];
			}
		}
			
		/// <summary>
		/// Способ ввода условий критерия по ошибке
		/// </summary>
		public BoolField IsActive 
		{
			get
			{
				return (BoolField)Fields[aIsActive];
			}
		}
			
		/// <summary>
		/// Тип экспертизы по классификатору
		/// </summary>
		public StringField LexemExpertiseType 
		{
			get
			{
				return (StringField)Fields[aLexemExpertiseType];
			}
		}
			
		/// <summary>
		/// Тип экспертизы
		/// </summary>
		public ChoiceField ExpertiseType 
		{
			get
			{
				return ((ChoiceField)(Fields[chExpertiseType]));
			}
		}
			
		/// <summary>
		/// Метаданная сущности
		/// </summary>
		public ENTITIES Entities 
		{
			get
			{
				// The reference is held in the field's Value. A null Value casts to null, and
				// InternalValidate relies on that when it checks Entities and ItemEntity.
				return (ENTITIES)Fields[pEntities].Value;
			}
			
			set
			{
				Fields[pEntities].Value = value;
			}
		}

			
		/// <summary>
		/// Метаданная элементов
		/// </summary>
		public ENTITIES ItemEntity 
		{
			get
			{
				return (ENTITIES)Fields[pItemEntity].Value;
			}
			
			set
			{
				Fields[pItemEntity].Value = value;
			}
		}

			
		/// <summary>
		/// Тип контроля
		/// </summary>
		public F006_CONTROL_TYPE F006ControlType 
		{
			get
			{
				return (F006_CONTROL_TYPE)Fields[pF006ControlType].Value;
			}
			
			set
			{
				Fields[pF006ControlType].Value = value;
			}
		}

			
		/// <summary>
		/// Коллекция правил
		/// </summary>
		public ChildList CriteriaItems 
		{
			get
			{
				// The field object itself is returned, not its Value, unlike the reference
				// properties above.
				return (ChildList)Fields[cCriteriaItems];
			}
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   (NEW ИЛИ GET)
		/// </summary>
		/// <param name="isNew">Объект будет создан методом New, иначе методом Get</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_GROUP GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the base static GetInstance handles the new-or-get choice.
			// Otherwise the apartment does. Either way the cast throws if the returned object is
			// not a CRITERIA_GROUP.
			if (apartment == null)
				return (CRITERIA_GROUP) GetInstance(CRITERIA_GROUP._Entity, isNew);
			return (CRITERIA_GROUP) apartment.GetInstance(CRITERIA_GROUP._Entity, isNew);
		}

		///<summary>
		/// ПОЛУЧЕНИЕ ЭКЗЕМПЛЯРА ОБЪЕКТА   При помощи GET
		/// </summary>
		/// <param name="primaryKey">Значения первичного ключа</param>
		/// <param name="apartment">Квартира</param>
		/// <returns></returns>
		static public CRITERIA_GROUP GetInstance(object primaryKey,Apartment apartment = null)
		{
			// A key passed as a bool literal binds to the other overload and is read as the isNew
			// flag, so it never reaches this method.
			if (apartment == null)
				return (CRITERIA_GROUP) GetInstance(CRITERIA_GROUP._Entity,primaryKey);
			return (CRITERIA_GROUP) apartment.GetInstance(CRITERIA_GROUP._Entity,primaryKey);;
		}

		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection res;
			// The base set is extended only for validation and transfer contexts. Any other
			// context gets the base result unchanged.
			res = base.GetRequiredAttributes(context);
			if ((context is GEst.ValidationContext))
			{
				// Validation additionally demands ExpertiseType and F006ControlType.
				// InternalValidate then narrows the F006ControlType rule to one expertise type.
				res.Add(sichExpertiseType);
				res.Add(sipF006ControlType);
			}
			else if (context is GEst.TransferContext)
			{
				// The transfer set carries the scalars, the key, name and schema of both ENTITIES
				// references, and the item attributes. StepAs casts address fields that exist only
				// on CRITERIA_ITEM_CODE or CRITERIA_ITEM_LEXEM. Unlike GetCriteriaPathCollection,
				// it includes the error Name and DateAdd and omits the tariff agreement.
				res.AddRange(new GEst.Expression.Path[] {new GEst.Expression.Path(siaName), new GEst.Expression.Path(siaPriority), new GEst.Expression.Path(siaIsActive), new GEst.Expression.Path(siaCondition), new GEst.Expression.Path(sichExpertiseType), new GEst.Expression.Path(new ILexem[] {sipF006ControlType, F006_CONTROL_TYPE.siaIDVID}), new GEst.Expression.Path(new ILexem[] {sipF006ControlType, F006_CONTROL_TYPE.siaDATEBEG}), new GEst.Expression.Path(new ILexem[] {sipF006ControlType, F006_CONTROL_TYPE.siaDATEEND}), new GEst.Expression.Path(new ILexem[] {sipEntities, ENTITIES.siaEntityID}), new GEst.Expression.Path(new ILexem[] {sipEntities, ENTITIES.siaEntName}), new GEst.Expression.Path(new ILexem[] {sipEntities, ENTITIES.sipSchema}), new GEst.Expression.Path(new ILexem[] {sipItemEntity, ENTITIES.siaEntityID}), new GEst.Expression.Path(new ILexem[] {sipItemEntity, ENTITIES.siaEntName}), new GEst.Expression.Path(new ILexem[] {sipItemEntity, ENTITIES.sipSchema}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, CRITERIA_ITEM.siaDateBegin}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, CRITERIA_ITEM.siaDateEnd}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, CRITERIA_ITEM.siaDescription}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, CRITERIA_ITEM.siaPriority}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_CODE"), CRITERIA_ITEM_CODE.siaSource}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaCondition}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaDescriptionCondition}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaLinksCondition}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaMakeCode}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.siaCode}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.sichErrorType}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.siaName}), new GEst.Expression.Path(new ILexem[] {sicCriteriaItems, new GEst.Expression.StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.siaDateAdd})});
			}
			return res;
		}

		protected override void Initialize()
		{
			base.Initialize();
			// New groups start at priority 10 and inactive, so CompiledCondition returns null
			// until IsActive is set to true.
			Priority.Value = 10;
			IsActive.Value = false;
		}

		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection ret = base.InternalValidate(context);
			// The check applies only when ExpertiseType is set and equals 5 (_ExpertiseType._5).
			// For example, ExpertiseType 5 with no control type adds an error, while ExpertiseType
			// 3 or an empty ExpertiseType passes.
			if (!ExpertiseType.IsNull && ((ExpertiseType.Value == 5) && (F006ControlType == null)))
			{
				ret[this,sipF006ControlType] = "Обязательное поле";
			}
		
			// The entity pairing is checked only when both references are set. If either one is
			// missing, this rule is skipped.
			if ((Entities != null && ItemEntity != null))
			{
				// Because && binds tighter than ||, this reads as (Entities derives from IES.SCHET
				// and ItemEntity does not derive from IES.SCHET_SLUCH) or (Entities is exactly
				// IES.POLICY_PACK and ItemEntity is not exactly IES.PACKED_POLICY_LINK). For
				// example, IES.POLICY_PACK paired with IES.SCHET_SLUCH fails on the second branch,
				// which compares names exactly rather than by inheritance.
				if (((IsInheritedFrom("IES.SCHET",Entities.FullName)) && (!IsInheritedFrom("IES.SCHET_SLUCH", ItemEntity.FullName))) || Entities.FullName == "IES.POLICY_PACK" && ItemEntity.FullName != "IES.PACKED_POLICY_LINK")
				{
					ret[this,sipItemEntity] = "Сущность метаданных элементов должна соответствовать сущности метаданных";
				}
			}
		
			return ret;
		}
		
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);
			// The first two commands are created for an object and act on the current instance.
			// The third is created for the entity and is offered at type level. The icons are
			// resource names in the RaldaVia.Client assembly.
			collection.AddToMenu(ProcessCommand.CreateForObject("Выгрузить в обновление", ExportToUpdate), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Export.ico");
			collection.AddToMenu(ProcessCommand.CreateForObject("Сохранить в файл", "SaveToFileExportedDataObject"), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Export.ico");
			collection.AddToMenu(ProcessCommand.CreateForEntity("Загрузить из файла", "LoadFromExportedDataObject"), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Import.ico");
		}

		/// <summary>
		/// These constants are the numeric values of ExpertiseType. InternalValidate compares
		/// against the literal 5, which equals _5.
		/// </summary>
		public static class _ExpertiseType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
			public const int _6 = 6;
			public const int _7 = 7;
		}
		#region Steps
		
		/// <summary>
		/// Each step string equals its attribute constant above. The steps are combined into Path
		/// objects for attribute lists and protocols.
		/// </summary>
		public static readonly StepString siaCriteriaGroupID = new StepString("CriteriaGroupID");
		
		public static readonly StepString siaName = new StepString("Name");
		
		public static readonly StepString siaCondition = new StepString("Condition");
		
		public static readonly StepString siaPriority = new StepString("Priority");
		
		public static readonly StepString siaIsActive = new StepString("IsActive");
		
		public static readonly StepString siaLexemExpertiseType = new StepString("LexemExpertiseType");
		
		public static readonly StepString sichExpertiseType = new StepString("ExpertiseType");
		
		public static readonly StepString sipEntities = new StepString("Entities");
		
		public static readonly StepString sipItemEntity = new StepString("ItemEntity");
		
		public static readonly StepString sipF006ControlType = new StepString("F006ControlType");
		
		public static readonly StepString sicCriteriaItems = new StepString("CriteriaItems");
		#endregion

		#region Компилируемая лексема
		/// <summary>
		/// This cache is set only by the CompiledCondition getter and is never reset within this
		/// class. A later change to Condition or IsActive does not alter an already parsed lexem.
		/// </summary>
		private Lexem lexem;
		public Lexem CompiledCondition
		{
			get
			{
				if (lexem != null)
					return lexem;
				// A null result is not cached, so an inactive or empty group is re-checked on
				// every read and is parsed once it becomes active with a condition.
				if ((IsActive.IsNull) || (!IsActive.Value) || (Condition.IsEmpty))
					return null;
					
				// The cast throws if the deserialized object is not a Lexem. If parsing throws,
				// nothing is cached and the next read tries again.
				lexem = (Lexem)XmlHRSerializer.ReadString(Condition.Value);
				return lexem;
			}
		}
		#endregion

		#region Формирование коллекции путей для протоколов
		/// <summary>
		/// Builds the path set used for protocols. It lists only each reference's display
		/// attribute. With withItems, it adds item paths, including the CRITERIA_ITEM_TARIFF tariff
		/// agreement, which the transfer set in GetRequiredAttributes lacks.
		/// </summary>
		public static PathsCollection GetCriteriaPathCollection(bool withItems = false) {
            PathsCollection pc = new PathsCollection();
            pc.Add(siaCondition);
            pc.Add(sichExpertiseType);
            pc.Add(siaName);
            pc.Add(siaPriority);
            pc.Add(siaIsActive);
            // Only IDVID of the control type is included here, whereas the transfer set also
            // carries DATEBEG and DATEEND.
            pc.Add(new Path(sipF006ControlType, F006_CONTROL_TYPE.siaIDVID));
            pc.Add(new Path(sipEntities, ENTITIES.siaEntName));
            pc.Add(new Path(sipItemEntity, ENTITIES.siaEntName));
            if (withItems) {
                pc.Add(new Path(sicCriteriaItems, CRITERIA_ITEM.siaDateBegin));
                pc.Add(new Path(sicCriteriaItems, CRITERIA_ITEM.siaDateEnd));
                pc.Add(new Path(sicCriteriaItems, CRITERIA_ITEM.siaDescription));
                pc.Add(new Path(sicCriteriaItems, CRITERIA_ITEM.siaPriority));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_CODE"), CRITERIA_ITEM_CODE.siaSource));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaCondition));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaDescriptionCondition));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaLinksCondition));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaMakeCode));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.siaCode));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                pc.Add(new Path(sicCriteriaItems, new StepAs("IES.CRITERIA_ITEM_TARIFF"), CRITERIA_ITEM_TARIFF.sipTariffAgreement));
            }
            return pc;
        }
		#endregion
	}
	
	#endregion
}
