/*
 * Defines the persistent tariff function stored in the IXRARIX.TARIFF_VALUE_GROUP table: a name, a
 * priority, three lexem text fields (condition, attribute name, calculation), a validation lexem,
 * and links to its tariff agreement and an entity collection. Load and LoadByKey go through the
 * given session, or through EntityFactory when none is passed. BuildFieldRules tells validation
 * which fields and which agreement-level columns it needs. Validate then reads those: it checks
 * the name's syntax, compiles each lexem against the object definition of the bound entity, and
 * calls TryResolveParameters. That method checks that every variable in the calculation comes from
 * an earlier function or an agreement parameter, and can add the parameters it finds to a filter
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Types;
using Values;
using NumericValues;
using EntityCollections;
using FieldNames;
using Columns;
using Expressions;
using ExpressionTrees;
using Variables;
using Filters;
using Items;
using Parameters;
using Runtime2;
using Tariff.Agreement;
using TariffParameters2;

namespace Tariff
{

	/// <summary>
	/// Persistent tariff function stored in IXRARIX.TARIFF_VALUE_GROUP. It holds condition,
	/// attribute and calculation lexems and belongs to a TariffAgreement.
	/// </summary>
	[Serializable]
	public class TariffValueGroup:PersistentObjectBase
	{
        /// <summary>
        /// Each key wraps the same string that the matching property uses to index Fields; the keys
        /// are the handles used when adding field rules and when reporting errors against a field.
        /// </summary>
        public static readonly FieldName tariffValueGroupIdKey = new FieldName("TariffValueGroupID");
        public static readonly FieldName nameKey = new FieldName("Name");
        public static readonly FieldName calcLexemKey = new FieldName("CalcLexem");
        public static readonly FieldName conditionLexemKey = new FieldName("ConditionLexem");
        public static readonly FieldName attrNameKey = new FieldName("AttrName");
        public static readonly FieldName tariffParametersKey = new FieldName("TariffParameters");
        public static readonly FieldName priorityKey = new FieldName("Priority");
        public static readonly FieldName groupDescriptionKey = new FieldName("GroupDescription");
        public static readonly FieldName validateLexemKey = new FieldName("ValidateLexem");
        public static readonly FieldName tariffAgreementKey = new FieldName("TariffAgreement");
        public static readonly FieldName entitiesKey = new FieldName("Entities");

        /// <summary>
        /// The table name here is the same one Load and LoadByKey pass to the factory, so instances
        /// made either way share one definition.
        /// </summary>
        public TariffValueGroup() : base("IXRARIX.TARIFF_VALUE_GROUP")
        {
        }

        protected TariffValueGroup(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Called through CreateEntity when the framework materializes a stored row with its
        /// primary key.
        /// </summary>
        protected TariffValueGroup(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor, needed because the class is marked Serializable.
        /// </summary>
        protected TariffValueGroup(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory hook that lets the base class build rows as TariffValueGroup instead of a
        /// generic entity.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object pkValue)
        {
            return new TariffValueGroup(definition, session, pkValue);
        }

        /// <summary>
        /// The copy is built from the current DataName, so a subclass bound to another table keeps
        /// that table in its copies.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new TariffValueGroup(DataName);
        }

        public IdValue TariffValueGroupId
        {
            get
            {
                return (IdValue)Fields["TariffValueGroupID"];
            }
        }

        public TextValue Name
        {
            get
            {
                return (TextValue)Fields["Name"];
            }
        }

        public TextValue CalcLexem
        {
            get
            {
                return (TextValue)Fields["CalcLexem"];
            }
        }

        public TextValue ConditionLexem
        {
            get
            {
                return (TextValue)Fields["ConditionLexem"];
            }
        }

        public TextValue AttrName
        {
            get
            {
                return (TextValue)Fields["AttrName"];
            }
        }

        public TextValue TariffParameters
        {
            get
            {
                return (TextValue)Fields["TariffParameters"];
            }
        }

        /// <summary>
        /// Priority orders functions inside an agreement; TryResolveParameters only lets a
        /// calculation use names of functions with a strictly lower priority.
        /// </summary>
        public CodeValue Priority
        {
            get
            {
                return (CodeValue)Fields["Priority"];
            }
        }

        public TextValue GroupDescription
        {
            get
            {
                return (TextValue)Fields["GroupDescription"];
            }
        }

        public TextValue ValidateLexem
        {
            get
            {
                return (TextValue)Fields["ValidateLexem"];
            }
        }

        public TariffAgreement TariffAgreement
        {
            get
            {
                return (TariffAgreement)Fields["TariffAgreement"].Value;
            }
            set
            {
                Fields["TariffAgreement"].Value = value;
            }
        }

        /// <summary>
        /// The collection's Id selects the ObjectDefinition that every lexem is compiled against.
        /// It also limits name lookups to functions and parameters bound to the same entity.
        /// </summary>
        public EntityCollection Entities
        {
            get
            {
                return (EntityCollection)Fields["Entities"].Value;
            }
            set
            {
                Fields["Entities"].Value = value;
            }
        }

        /// <summary>
        /// Calls New on the session or factory, so this creates a new instance rather than reading
        /// a stored row; use LoadByKey to fetch an existing one.
        /// </summary>
        public static TariffValueGroup Load(bool fillDefValues = true, Session session = null)
        {
            if (session == null)
            {
                return (TariffValueGroup)EntityFactory.New("IXRARIX.TARIFF_VALUE_GROUP", fillDefValues);
            }
            return (TariffValueGroup)session.New("IXRARIX.TARIFF_VALUE_GROUP", fillDefValues);
        }

        public static TariffValueGroup LoadByKey(object pkValue, Session session = null)
        {
            if (session == null)
            {
                return (TariffValueGroup)EntityFactory.Get("IXRARIX.TARIFF_VALUE_GROUP", pkValue);
            }
            return (TariffValueGroup)session.Get("IXRARIX.TARIFF_VALUE_GROUP", pkValue);
        }

        protected override void InitializeDefaults()
        {
            base.InitializeDefaults();
            // New functions start at priority 0, so they can't use other functions that are also
            // at 0 until their priority is raised.
            Priority.Value = 0;
        }

        public override FieldLists.ValidationResult BuildFieldRules(FieldQueries.ValidationContext p)
        {
            FieldLists.ValidationResult res = base.BuildFieldRules(p);
            // Extra rules are added only for a Validation.ValidationContext. Each ColumnSet is a
            // path from this group through its agreement to the columns Validate reads: sibling
            // groups' names, priorities and entities, and the agreement parameters' names and
            // entities.
            if (p is Validation.ValidationContext)
            {
                res.Add(nameKey);
                res.Add(entitiesKey);
                res.Add(calcLexemKey);
                res.Add(new ColumnSet(new ParameterValue[] { tariffAgreementKey, TariffAgreement.TariffValueGroupsColumn, nameKey }));
                res.Add(new ColumnSet(new ParameterValue[] { tariffAgreementKey, TariffAgreement.TariffValueGroupsColumn, priorityKey }));
                res.Add(new ColumnSet(new ParameterValue[] { tariffAgreementKey, TariffAgreement.TariffValueGroupsColumn, entitiesKey }));
                res.Add(new ColumnSet(new ParameterValue[] { tariffAgreementKey, TariffAgreement.TariffParametersColumn, TariffParameter.nameColumn }));
                res.Add(new ColumnSet(new ParameterValue[] { tariffAgreementKey, TariffAgreement.TariffParametersColumn, TariffParameter.entitiesColumn }));
            }
            return res;
        }

        protected override ValidationResults.ValidationResult Validate(Validation.ValidationContext p)
        {
            ValidationResults.ValidationResult structure = base.Validate(p);
            // The pattern needs a letter or underscore first, then letters, digits or underscores:
            // "rate_2" passes, "2rate" and "rate-2" fail. An empty name skips this check.
            if (!TextValue.IsNullOrEmpty(Name) && !Regex.IsMatch((string)Name, @"^[A-Za-z_]+[A-Za-z0-9_]*$"))
            {
                structure.AddError(this, nameKey, "Наименование функции не должно начинаться с цифры и может состоять только из латинских букв и цифр");
            }
            // With no entity collection there is no definition to compile against, so all lexem
            // checks are skipped.
            if (Entities != null)
            {
                ObjectDefinition definition = ObjectDefinition.Find(Entities.Id.Value);
                if (!TextValue.IsNullOrEmpty(ConditionLexem))
                {
                    // Each lexem is parsed and compiled in its own try block. A failure is
                    // recorded against that field as the exception message, and the remaining
                    // lexems are still checked.
                    try
                    {
                        ParameterValue lexem = LexemParser.Parse((string)ConditionLexem);
                        definition.Validate(lexem.Compile(null));
                    }
                    catch (Exception ex)
                    {
                        structure.AddError(this, conditionLexemKey, ex.Message);
                    }
                }
                if (!TextValue.IsNullOrEmpty(AttrName))
                {
                    try
                    {
                        ParameterValue lexem = LexemParser.Parse((string)AttrName);
                        definition.Validate(lexem.Compile(null));
                    }
                    catch (Exception ex)
                    {
                        structure.AddError(this, attrNameKey, ex.Message);
                    }
                }
                if (!TextValue.IsNullOrEmpty(CalcLexem))
                {
                    // Starting at null lets TryResolveParameters run even when parsing fails. A
                    // null lexem is not a CompositeExpression, so that call returns true and adds
                    // no second error for the same field.
                    ParameterValue lexem = null;
                    string error;
                    try
                    {
                        lexem = LexemParser.Parse((string)CalcLexem);
                        definition.Validate(lexem.Compile(null));
                    }
                    catch (Exception ex)
                    {
                        structure.AddError(this, calcLexemKey, ex.Message);
                    }
                    if (!TryResolveParameters(lexem, null, out error))
                    {
                        structure.AddError(this, calcLexemKey, error);
                    }
                }
            }
            return structure;
        }

        /// <summary>
        /// Only the direct children of a top-level CompositeExpression are inspected. Any other
        /// lexem passes with no variable checks, and error is set to null before returning true.
        /// </summary>
        public bool TryResolveParameters(ParameterValue lexem, FilterSet env, out string error)
        {
            Dictionary<string, ItemKind> pars = new Dictionary<string, ItemKind>();
            CompositeExpression parameters = lexem as CompositeExpression;
            if (parameters != null)
            {
                foreach (ParameterValue row in parameters)
                {
                    VariableExpression variable = row as VariableExpression;
                    if (variable != null)
                    {
                        // A variable counts as computed when a function in the same agreement,
                        // bound to the same entity, with a lower priority has that name. For
                        // example, a priority-2 function can use names from priority 0 or 1, but
                        // not from another priority-2 function.
                        bool hasName = TariffAgreement.TariffValueGroups.Cast<TariffValueGroup>()
                            .Where(group => group.Priority.Value < Priority.Value)
                            .Where(group => group.Entities != null && object.Equals(Entities.Id.Value, group.Entities.Id.Value))
                            .Any(group => (string)group.Name == variable.Name);
                        // The first agreement parameter on the same entity whose name equals the
                        // variable; its Value is parsed below only when a filter set was given.
                        TariffParameter exists = TariffAgreement.TariffParameters.Cast<TariffParameter>()
                            .Where(parameter => object.Equals(Entities.Id.Value, parameter.Entities.Id.Value))
                            .FirstOrDefault(parameter => (string)parameter.Name == variable.Name);
                        // The first variable that resolves neither way stops the scan and returns
                        // false with an error naming it.
                        if (!hasName && exists == null)
                        {
                            error = "Не удалось инициализировать перменную " + variable.Name + ", убедитесь что значение присутствует в параметрах или вычисляется в предыдущих функциях";
                            return false;
                        }
                        if (env != null && exists != null)
                        {
                            // A variable that appears more than once overwrites the same
                            // dictionary entry, so each name is added to the filter set once.
                            pars[variable.Name] = (ItemKind)LexemParser.Parse((string)exists.Value);
                        }
                    }
                }
            }
            error = null;
            // pars is filled only when env is not null, so with no filter set this loop does
            // nothing. Otherwise each entry becomes a String-typed ParameterDefinition whose Kind
            // is the parsed parameter value.
            foreach (KeyValuePair<string, ItemKind> pair in pars)
            {
                FilterSet tempEnv = env;
                ParameterDefinition parameter = new ParameterDefinition(PriteTra.Common.DataType.String) { Name = pair.Key };
                parameter.Kind = pair.Value;
                tempEnv.Add(parameter);
            }
            return true;
        }

    }//TariffValueGroup
}//Tariff
