/*
 * Defines the tariff calculation function entity. It is a named group of calculation, condition
 * and attribute-name expressions for one target entity inside a tariff agreement, ordered by
 * Priority. Instances are created or loaded through GetInstance, either through BaseObject or
 * through a given Apartment, and the platform builds them through the KernelGetObject overrides.
 * GetRequiredAttributes declares what must be loaded before InternalValidate runs, including
 * attributes of sibling groups and parameters reached through the agreement. InternalValidate
 * parses the stored expressions against the target entity's description and calls
 * TryCollectParameters to check that every variable in the calculation resolves.
 */
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
#region Entity
    /// <summary>
    /// Функция расчёта тарифа
    /// </summary>
    [Serializable]
    public class TARIFF_VALUE_GROUP: IESDataObject
    {
        /// <summary>
        /// Имя идентификатора
        /// </summary>
        public const string aTariffValueGroupID = "TariffValueGroupID";
        /// <summary>
        /// Мнемокод
        /// </summary>
        public const string aName = "Name";
        /// <summary>
        /// CalcLexem and ConditionLexem hold XML expression text that InternalValidate parses with
        /// ParseXml. AttrNames holds plain lexem text parsed with Parse. TariffParameters is only
        /// carried over in the CopyFieldsContext paths.
        /// </summary>
        public const string aCalcLexem = "CalcLexem";
        public const string aConditionLexem = "ConditionLexem";
        public const string aAttrNames = "AttrNames";
        public const string aTariffParameters = "TariffParameters";
        /// <summary>
        /// Приоритет
        /// </summary>
        public const string aPriority = "Priority";
        /// <summary>
        /// Описание
        /// </summary>
        public const string aGroupDescription = "GroupDescription";
        public const string aValidateLexem = "ValidateLexem";
        public const string aParametersPaths = "ParametersPaths";
        /// <summary>
        /// TariffAgreement supplies the sibling groups and parameters. Entities is the target
        /// entity that every expression is expanded against. TariffValueCondition is a condition
        /// whose own entity must pass the inheritance test against Entities.
        /// </summary>
        public const string pTariffAgreement = "TariffAgreement";
        public const string pEntities = "Entities";
        public const string pTariffValueCondition = "TariffValueCondition";
        
        /// <summary>
        /// Описание наборов данных
        /// </summary>
        public const string ObjectDescription = "Функция расчёта тарифа";
        /// <summary>
        /// Сущность Функция расчёта тарифа
        /// </summary>
        public const string _Entity = "IES.TARIFF_VALUE_GROUP";
        
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public TARIFF_VALUE_GROUP(): base(_Entity)
        {
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        protected TARIFF_VALUE_GROUP(string DataName): base(DataName)
        {
        }
        
        /// <summary>
        /// Конструктор объекта (внутренний)
        /// </summary>
        protected TARIFF_VALUE_GROUP(IObjectDescription od, Apartment apartment, Object pkValue): 
            base(od, apartment, pkValue)
        {
        }
        
        #region Serialization
        /// <summary>
        /// Конструктор для сериализации
        /// </summary>
        protected TARIFF_VALUE_GROUP(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion
                
        /// <summary>
        /// Перегрузка метода GetObject для получения объектов производных от BaseObject 
        /// </summary>
        /// <param name="od">Описание набора данных</param>
        /// <param name="apartment">Подразделение объекта</param>
        /// <param name="pkValue">Значение первичного ключа</param>
        /// <returns>Объект содержащий данные по id</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // The platform calls this to materialise a stored object; returning the concrete type
            // is what lets the casts in GetInstance yield this class.
            return new TARIFF_VALUE_GROUP(od, apartment, pkValue);
        }
	
        /// <summary>
        /// Перегрузка метода GetObject для получения пустого объекта
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Creates an empty instance under the current DataName, which may differ from _Entity
            // when the protected string constructor was used.
            return new TARIFF_VALUE_GROUP(DataName);
        }
        
        #region Поля
        /// <summary>
        /// Each accessor looks its field up by the constant name and casts it, so a description
        /// whose field has another type makes the cast throw InvalidCastException.
        /// </summary>
        public GuidField TariffValueGroupID {get { return ((GuidField)Fields[aTariffValueGroupID]); }}
        /// <summary>
        /// Мнемокод
        /// </summary>
        public StringField Name {get { return ((StringField)Fields[aName]); }}
        /// <summary>
        /// Reading these fields returns raw text; nothing parses it on access, and parsing happens
        /// only during validation.
        /// </summary>
        public StringField CalcLexem {get { return ((StringField)Fields[aCalcLexem]); }}
        public StringField ConditionLexem {get { return ((StringField)Fields[aConditionLexem]); }}
        public StringField AttrNames {get { return ((StringField)Fields[aAttrNames]); }}
        public StringField TariffParameters {get { return ((StringField)Fields[aTariffParameters]); }}
        /// <summary>
        /// Приоритет
        /// </summary>
        public IntField Priority {get { return ((IntField)Fields[aPriority]); }}
        /// <summary>
        /// Описание
        /// </summary>
        public StringField GroupDescription {get { return ((StringField)Fields[aGroupDescription]); }}
        public StringField ValidateLexem {get { return ((StringField)Fields[aValidateLexem]); }}
        public StringField ParametersPaths {get { return ((StringField)Fields[aParametersPaths]); }}
        #endregion

        #region Связи
        /// <summary>
        /// Ссылка 
        /// </summary>
        public TARIFF_AGREEMENT TariffAgreement
        {
            get { return ((TARIFF_AGREEMENT)Fields[pTariffAgreement].Value); }
            set { Fields[pTariffAgreement].Value = value; }
        }

        /// <summary>
        /// Ссылка 
        /// </summary>
        public ENTITIES Entities
        {
            // When Entities is null, InternalValidate skips every expression check.
            // TryCollectParameters reads Entities.EntityID without a check, so it needs Entities
            // set.
            get { return ((ENTITIES)Fields[pEntities].Value); }
            set { Fields[pEntities].Value = value; }
        }

        /// <summary>
        /// Ссылка на 
        /// </summary>
        public TARIFF_VALUE_CONDITION TariffValueCondition
        {
            // InternalValidate compares the condition's own Entities with this group's Entities.
            get { return ((TARIFF_VALUE_CONDITION)Fields[pTariffValueCondition].Value); }
            set { Fields[pTariffValueCondition].Value = value; }
        }
        #endregion

        #region Методы

		/// <summary>
		/// Получить объект Функция расчёта тарифа
		/// </summary>
		public new static TARIFF_VALUE_GROUP GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no Apartment the object comes from BaseObject's lookup, otherwise from the
			// given Apartment; isNew is passed through unchanged.
			if (apartment == null)
				return (TARIFF_VALUE_GROUP)BaseObject.GetInstance(TARIFF_VALUE_GROUP._Entity, isNew);
			return (TARIFF_VALUE_GROUP)apartment.GetInstance(TARIFF_VALUE_GROUP._Entity, isNew);
		}
        /// <summary>
        /// Получить объект Функция расчёта тарифа из хранилища
        /// </summary>
        public new static TARIFF_VALUE_GROUP GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Uses the same Apartment split, but loads an existing object by primary key instead
			// of creating one.
			if (apartment == null)
				return (TARIFF_VALUE_GROUP)BaseObject.GetInstance(TARIFF_VALUE_GROUP._Entity, primaryKey);
			return (TARIFF_VALUE_GROUP)apartment.GetInstance(TARIFF_VALUE_GROUP._Entity, primaryKey);
		}

        /// <summary>
        /// Инициализация полей, присутвующих на форме
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // A new group gets priority 0 after base initialisation. TryCollectParameters only
            // considers groups with a strictly lower Priority, so a group at 0 can reference only
            // groups with negative priority.
            Priority.Value = 0;
        }
		#endregion
		
		#region Verification

        /// <summary>
        /// These path steps are reused as attribute paths in GetRequiredAttributes and as error
        /// keys in InternalValidate, for example errs[this, siaName].
        /// </summary>
        public static readonly StepString
            siaTariffValueGroupID = new StepString(aTariffValueGroupID),
            siaName = new StepString(aName),
            siaCalcLexem = new StepString(aCalcLexem),
            siaConditionLexem = new StepString(aConditionLexem),
            siaAttrNames = new StepString(aAttrNames),
            siaTariffParameters = new StepString(aTariffParameters),
            siaPriority = new StepString(aPriority),
            siaGroupDescription = new StepString(aGroupDescription),
            siaValidateLexem = new StepString(aValidateLexem),
            siaParametersPaths = new StepString(aParametersPaths),
            sipTariffAgreement = new StepString(pTariffAgreement),
            sipEntities = new StepString(pEntities),
            sipTariffValueCondition = new StepString(pTariffValueCondition);
            
        /// <summary>
        /// Extends the base paths by context type. Validation adds what InternalValidate and
        /// TryCollectParameters read, copying adds the own fields plus the condition's copy set,
        /// and any other context gets only the base paths.
        /// </summary>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection paths = base.GetRequiredAttributes(context);
            
            if (context is ValidationContext)
            {
                paths.Add(siaName);
                paths.Add(sipEntities);
                paths.Add(siaCalcLexem);
                // Loads the condition's entity, which the IsInheritedFrom test on
                // TariffValueCondition.Entities reads.
                paths.Add(new Path(new ILexem[]
                {
                    sipTariffValueCondition,
                    TARIFF_VALUE_CONDITION.sipEntities
                }));
                // Loads Name, Priority and Entities of every group in the same agreement, which
                // TryCollectParameters scans when looking for an earlier group defining a
                // variable.
                paths.Add(new Path(new ILexem[]
                {
                    sipTariffAgreement, TARIFF_AGREEMENT.sicTariffValueGroups,
                    siaName
                }));
                paths.Add(new Path(new ILexem[]
                {
                    sipTariffAgreement, TARIFF_AGREEMENT.sicTariffValueGroups,
                    siaPriority
                }));
                paths.Add(new Path(new ILexem[]
                {
                    sipTariffAgreement, TARIFF_AGREEMENT.sicTariffValueGroups,
                    sipEntities
                }));
                // Loads Name and Entities of the agreement's parameters for the parameter lookup.
                // CalcValue is not listed, because validation passes null parameters and never
                // parses it.
                paths.Add(new Path(new ILexem[]
                {
                    sipTariffAgreement, TARIFF_AGREEMENT.sicTariffParameters,
                    TARIFF_PARAMETER.siaName
                }));
                paths.Add(new Path(new ILexem[]
                {
                    sipTariffAgreement, TARIFF_AGREEMENT.sicTariffParameters,
                    TARIFF_PARAMETER.sipEntities
                }));
            }
            else if (context is CopyFieldsContext)
            {
                // The copy set covers the Entities link and the text and number fields; the
                // TariffAgreement link is not among them.
                paths.Add(siaName);
                paths.Add(sipEntities);
                paths.Add(siaCalcLexem);
                paths.Add(siaConditionLexem);
                paths.Add(siaAttrNames);
                paths.Add(siaTariffParameters);
                paths.Add(siaPriority);
                paths.Add(siaGroupDescription);
                paths.Add(siaValidateLexem);
                
                // Nests the condition's own CopyFieldsContext attributes under the
                // TariffValueCondition step, so a copy also takes what that entity declares for
                // copying.
                paths.GetCollection(sipTariffValueCondition)
                     .Add(BaseObject.GetRequiredAttributes("IES.TARIFF_VALUE_CONDITION", new CopyFieldsContext()));
            }
            return paths;
        }

        /// <summary>
        /// Основной метод валидации объекта
        /// </summary>
        /// <param name="context">Контекст валидации</param>
        /// <returns>Ошибки валидации</returns>
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            // Starts from the base errors. Every check below writes into this same collection,
            // keyed by the object and a path step.
            ValidateErrorsCollection errs = base.InternalValidate(context);
            // Empty names pass this check. A non-empty name must use Latin letters, digits and
            // underscores without a leading digit: "Base_1" and "_k" pass, "1Base" fails.
            if (!Name.IsEmpty && 
                !System.Text.RegularExpressions.Regex.IsMatch(Name.Value, @"^[A-Za-z_]+[A-Za-z0-9_]*$"))
            {
                errs[this,siaName] = "Наименование функции не должно начинаться с цифры и может состоять только из латинских букв и цифр";
            }

            // All expression checks need the target entity's description, so without Entities none
            // of them run.
            if (Entities != null)
            {
                IObjectDescription
                    entityDescription = BaseObject.GetObjectDescription(Entities.EntityID.Value);
                
                if (!ConditionLexem.IsEmpty)
                {
                    // Any exception from parsing the XML or from expanding its required attributes
                    // against the entity description becomes the ConditionLexem error text, and
                    // validation continues.
                    try
                    {
                       ILexem conditionLexem = LexemProcessor.ParseXml(ConditionLexem.Value); 
                            
                       PathsCollection.Expand(
                            entityDescription,
                            LexemProcessor.GetRequiredAttributes(conditionLexem));
                    }
                    catch (Exception e)
                    {
                        errs[this,siaConditionLexem] = e.Message;
                    }
                }

                // Reports an error when IsInheritedFrom fails for this group's entity and the
                // condition's entity; a missing condition is not an error.
                if (TariffValueCondition != null &&
                    !BaseObject.IsInheritedFrom(
                        Entities.EntityID.Value,
                        TariffValueCondition.Entities.EntityID.Value))
                {
                    errs[this, sipTariffValueCondition] =
                        "Данное условие не применимо к выбранной формуле тарифа";
                }
                
                if (!AttrNames.IsEmpty)
                {
                    try
                    {
                        // AttrNames is plain lexem text, hence Parse rather than ParseXml; its
                        // failures are reported like the condition's.
                        ILexem attrNamesLexem = LexemProcessor.Parse(AttrNames.Value);
                        
                        PathsCollection.Expand(
                            entityDescription,
                            LexemProcessor.GetRequiredAttributes(attrNamesLexem));
                    }
                    catch (Exception e)
                    {
                        errs[this,siaAttrNames] = e.Message;
                    }
                }

                if (!CalcLexem.IsEmpty)
                {
                    // lexem stays null when ParseXml throws. TryCollectParameters then finds no
                    // variable and returns true, so only the parse message remains. If parsing
                    // succeeds but expansion throws, a variable error found afterwards is written
                    // to the same key.
                    ILexem lexem = null;
                    
                    try
                    {
                        lexem = LexemProcessor.ParseXml(CalcLexem.Value);
                        
                        PathsCollection.Expand(
                            entityDescription,
                            LexemProcessor.GetRequiredAttributes(lexem));
                    }
                    catch (Exception e)
                    {
                        errs[this,siaCalcLexem] = e.Message;

                    }

                    // Null parameters and null paths make TryCollectParameters only check
                    // variables, because it records nothing into vars without a parameters list.
                    if (!TryCollectParameters(lexem, null, null, out var err))
                    {
                        errs[this, siaCalcLexem] = err;
                    }
                }
            }
            
            return errs;
        }

        /// <summary>
        /// Checks each variable in lexem and returns false with the first error. When parameters is
        /// given, each resolving agreement parameter is appended as an XML operand and the
        /// attribute paths its CalcValue needs go into parametersPaths, so both lists are then
        /// written. Needs TariffAgreement and Entities set.
        /// </summary>
        public bool TryCollectParameters(ILexem lexem, LexemList parameters, PathsCollection parametersPaths, out string error)
        {
            // Maps a variable name to the parameter's entity full name and its parsed CalcValue. A
            // repeated variable overwrites its entry, so each name yields one operand.
            var vars = new Dictionary<string, (string entity, Lexem lexem)>();

            void CollectParameters(ILexem lx, out string err)
            {
                if (lx is VariableLexem varLx)
                {
                    // A variable is satisfied by a group in the same agreement that has a strictly
                    // lower Priority, a set Entities passing IsInheritedFrom against this group's
                    // entity, and exactly the same name, compared ordinal and case-sensitive.
                    bool isOK = TariffAgreement.TariffValueGroups
                                               .Cast<TARIFF_VALUE_GROUP>()
                                               .Where(vg => vg.Priority.Value < Priority.Value)
                                               .Where(vg => vg.Entities != null && BaseObject.IsInheritedFrom(Entities.EntityID.Value, vg.Entities.EntityID.Value))
                                               .Any(vg => string.Equals(vg.Name.Value, varLx.VariableName));

                    // Separately looks for the first agreement parameter with that name whose
                    // entity passes the same inheritance test. It is looked up even when a group
                    // already matched.
                    TARIFF_PARAMETER param = TariffAgreement.TariffParameters
                                                                    .Cast<TARIFF_PARAMETER>()
                                                                    .Where(p => BaseObject.IsInheritedFrom(
                                                                                    Entities.EntityID.Value,
                                                                                    p.Entities.EntityID.Value))
                                                                    .FirstOrDefault(p => string.Equals(p.Name.Value, varLx.VariableName));
                    if (!isOK && param == null)
                    {
                        var message = $"Не удалось инициализировать перменную {varLx.VariableName}, убедитесь что значение присутствует в параметрах или вычисляется в предыдущих функциях";
                        
                        // A name without the All_ prefix fails at once with the message.
                        if (!varLx.VariableName.StartsWith("All_"))
                        {
                            err = message;
                            return;
                        }
                        else
                        {
                            // An All_ name may instead refer to an earlier group on one of three
                            // entity types; their description indexes are looked up by name each
                            // time this branch runs.
                            int uslDescriptionIndex = BaseObject.GetObjectDescription("IES.SCHET_USL").Index;
                            int ksgCalcDescriptionIndex = BaseObject.GetObjectDescription("IES.KSG_CALC").Index;
                            int ksgDescriptionIndex = BaseObject.GetObjectDescription("IES.KSG").Index;
                            
                            // Substring(4) drops the prefix. For "All_Base" an earlier group named
                            // "Base" is required, whose entity passes IsInheritedFrom against
                            // SCHET_USL, KSG_CALC or KSG.
                            bool isKsgOrUslGroup = TariffAgreement.TariffValueGroups
                                                                .Cast<TARIFF_VALUE_GROUP>()
                                                                .Where(vg => vg.Priority.Value < Priority.Value && vg.Entities != null)
                                                                .Where(vg =>
                                                                    BaseObject.IsInheritedFrom(uslDescriptionIndex, vg.Entities.EntityID.Value) ||
                                                                    BaseObject.IsInheritedFrom(ksgCalcDescriptionIndex, vg.Entities.EntityID.Value) ||
                                                                    BaseObject.IsInheritedFrom(ksgDescriptionIndex, vg.Entities.EntityID.Value)
                                                                )
                                                                .Any(vg => string.Equals(vg.Name.Value, varLx.VariableName.Substring(4)));

                            if (!isKsgOrUslGroup)
                            {
                                err = message;
                                return;
                            }
                        }
                    }

                    // Only agreement parameters are recorded, not earlier groups. CalcValue is
                    // parsed here, so a malformed value throws out of TryCollectParameters rather
                    // than becoming an error message.
                    if (parameters != null && param != null)
                    {
                        vars[varLx.VariableName] = (
                            param.Entities.FullName, 
                            (Lexem) LexemProcessor.ParseXml(param.CalcValue.Value));
                    }
                }

                err = null;
            }

            // A tree is checked item by item in its enumeration order, stopping at the first
            // error. Anything else, including a null lexem, is checked as a single item.
            if (lexem is ITree lexTree)
            {
                foreach (ILexem lx in lexTree)
                {
                    CollectParameters(lx, out error);
                    if (error != null)
                    {
                        return false;
                    }
                }
            }
            else
            {
                CollectParameters(lexem, out error);
                
                if (error != null)
                {
                    return false;
                }
            }

            error = null;

            // Reached only after every variable resolved. vars is empty when parameters was null,
            // so nothing below touches the null lists.
            foreach (var kv in vars)
            {
                var (entity, insertValue) = kv.Value;
                
                parameters.Add(new UserQueryOperand(DataType.Xml)
                {
                    Name = kv.Key,
                    Value = insertValue
                });

                // These are the attribute paths the parameter's own expression requires, collected
                // so the caller can load them.
                var paths = LexemProcessor.GetRequiredAttributes(insertValue);
                
                // When IsInheritedFrom holds for this group's entity name and the parameter's
                // entity, the paths go under a StepAs step for that entity; otherwise they are
                // added at the top level.
                if (BaseObject.IsInheritedFrom(Entities.FullName, entity, true))
                {
                    parametersPaths.GetCollection(new StepAs(entity)).Add(paths);
                }
                else
                {
                    parametersPaths.Add(paths);
                }
            }
            
            return true;
        }

        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
        {
            base.DefineCommands(collection, bo, context, requestType);

            // Drops the standard new-object command from the list the base defined, so that
            // command is not offered for this entity.
            collection.RemoveByName(NewObjectCommandName);
        }

        #endregion
    }
#endregion
}
