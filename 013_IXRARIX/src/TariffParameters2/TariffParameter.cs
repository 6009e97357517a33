/*
 * Represents a tariff parameter record, stored under the data name "IXRARIX.TARIFF_PARAMETER",
 * with a name, a calculation expression, a description, an owning tariff agreement and an entity
 * collection. Validation checks that the name is a valid identifier that no value group of the
 * agreement uses as its own name, and that CalcValue parses and checks against the scope of the
 * entity collection. Two computed fields list the agreement's value groups whose expressions
 * reference this parameter, and those where the reference conflicts with the group condition.
 * BuildSchema declares the columns these checks and the row colouring read.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Columns;
using Common.Data;
using Data2;
using Domain;
using EntityLists;
using EntityModels;
using ExpressionLists;
using ExpressionNodes;
using FieldContexts;
using FieldNames;
using Filters;
using Kinds;
using ParameterDefinitions;
using Parameters;
using Records;
using Tariff;
using Tariff.Agreement;
using Types;
using Values;

#endregion

namespace TariffParameters2
{
  [Serializable]
  public class TariffParameter : PersistentObjectBase
  {
    /// <summary>
    /// Field keys match the strings used by the property getters and by WriteValueGroups; the last
    /// two name computed fields rather than stored ones.
    /// </summary>
    public static readonly FieldName tariffParameterIdColumn = new FieldName("TariffParameterID");
    public static readonly FieldName nameColumn = new FieldName("Name");
    public static readonly FieldName calcValueColumn = new FieldName("CalcValue");
    public static readonly FieldName paramDescriptionColumn = new FieldName("ParamDescription");
    public static readonly FieldName tariffAgreementColumn = new FieldName("TariffAgreement");
    public static readonly FieldName entitiesColumn = new FieldName("Entities");
    public static readonly FieldName usedInValueGroupsColumn = new FieldName("UsedInValueGroups");
    public static readonly FieldName conflictsInValueGroupsColumn = new FieldName("ConflictsInValueGroups");

    #region constructors

    /// <summary>
    /// A new instance created this way is bound to the tariff parameter data name that Create and
    /// GetByKey also use.
    /// </summary>
    public TariffParameter() : base("IXRARIX.TARIFF_PARAMETER") { }

    protected TariffParameter(string DataName) : base(DataName) { }


    protected TariffParameter(ObjectDefinition od, Session apartment,
      object pkValue) : base(od, apartment, pkValue) { }


    protected TariffParameter(System.Runtime.Serialization.SerializationInfo info, 
      System.Runtime.Serialization.StreamingContext context) : base(info, context){ }

    #endregion

    #region constructors overrides

    /// <summary>
    /// Used by the base class to produce a loaded instance of this concrete type for a definition,
    /// session and primary key.
    /// </summary>
    protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
      return new TariffParameter(f, s, ap);
    }

    protected override EntityInstance CreateClone() {
      return new TariffParameter(DataName);
    }


    #endregion

    #region Interface implementation

   
    #region Getters/Setters

    public IdValue TariffParameterId
    {
      get { return (IdValue)Fields["TariffParameterID"]; }
    }
 
    public TextValue Name
    {
      get { return (TextValue)Fields["Name"]; }
    }

    public TextValue CalcValue
    {
      get { return (TextValue)Fields["CalcValue"]; }
    }

    public TextValue ParamDescription
    {
      get { return (TextValue)Fields["ParamDescription"]; }
    }

    public TariffAgreement TariffAgreement
    {
      get { return (TariffAgreement)Fields["TariffAgreement"].Value; }
      set { Fields["TariffAgreement"].Value = value; }
    }

    public EntityCollection Entities
    {
      get { return (EntityCollection)Fields["Entities"].Value; }
      set { Fields["Entities"].Value = value; }
    }
 
    
    #endregion
    #region Static methods

    /// <summary>
    /// With no session, the static default session creates the object; otherwise the given session
    /// does, and checkAuth is passed through in both cases.
    /// </summary>
    public static TariffParameter Create(bool checkAuth = true, Session session = null) {
      if (session == null) {
        return (TariffParameter)Session.CreateDefaultObject("IXRARIX.TARIFF_PARAMETER", checkAuth);
      }
      return (TariffParameter)session.CreateObject("IXRARIX.TARIFF_PARAMETER", checkAuth);
    }
  
    /// <summary>
    /// Same session choice as Create: a null session means the lookup by primary key goes through
    /// the default session.
    /// </summary>
    public static TariffParameter GetByKey(object id, Session session = null) {
      if (session == null) {
        return (TariffParameter)Session.GetDefaultObject("IXRARIX.TARIFF_PARAMETER", id);
      }
      return (TariffParameter)session.GetObject("IXRARIX.TARIFF_PARAMETER", id);
    }
    
    #endregion
    #region Methods inherited from IBase*** interfaces

    /// <summary>
    /// Fills the two computed fields with value group names joined by ";", so groups "A" and "B"
    /// give "A;B" and no matches give an empty string; every other field is left to the base class.
    /// </summary>
    protected override void WriteValueGroups(FieldContext f, FieldName s) {
      string propName = s.Name;
      if (propName == "UsedInValueGroups") {
        var ob = GetConflictingNames(false);
        f.Value = string.Join(";", ob.ToArray());
      }
      else if (propName == "ConflictsInValueGroups") {
        var ob = GetConflictingNames(true);
        f.Value = string.Join(";", ob.ToArray());
      }
      else {
        base.WriteValueGroups(f, s);
      }
    }


    /// <summary>
    /// For validation it adds the name, entities and CalcValue columns plus the agreement → value
    /// groups → group name path that ValidateParameter reads; for coloured rows it adds only the
    /// conflicts field that GetDisplayColor tests.
    /// </summary>
    public override SchemaResults.ValidationResult BuildSchema(SchemaContexts.ValidationContext operation) {
      SchemaResults.ValidationResult result = base.BuildSchema(operation);
      if (operation is ValidationContexts.ValidationContext) {
        result.Add(nameColumn); 
        result.Add(entitiesColumn);
        result.Add(calcValueColumn);
        result.Add(new ColumnSet(new ParameterValue[] { tariffAgreementColumn, TariffAgreement.TariffValueGroupsColumn, TariffValueGroup.nameKey }));
      }
      else if (operation is ColoredRecord) {
        result.Add(conflictsInValueGroupsColumn);
      }
      return result;
    }


    /// <summary>
    /// A non-empty conflicts list turns the COLOR_TYPE request into "BGRED"; any other property, or
    /// an empty list, falls back to the base colour.
    /// </summary>
    public override string GetDisplayColor(string propName, string value) {
      if (propName == "COLOR_TYPE" && !string.IsNullOrEmpty(GetStringValue(conflictsInValueGroupsColumn))) {
        return "BGRED";
      }
      return base.GetDisplayColor(propName, value);
    }


    /// <summary>Validation</summary>
    /// <param name="operation"></param>
    /// <returns></returns>
    protected override ValidationResults.ValidationResult ValidateParameter(ValidationContexts.ValidationContext operation) {
      var result = base.ValidateParameter(operation);
      //--Name check--//
      if (!TextValue.IsNullOrEmpty(this.Name)) {
        // The name must start with a Latin letter or underscore and go on with letters, digits or
        // underscores: "rate_1" passes, "1rate" and "ставка" fail. The clash check with group
        // names runs only when this passes.
        if (!Regex.IsMatch(this.Name.ToString(), "^[A-Za-z_]+[A-Za-z0-9_]*$")) {
          result.AddError(this, nameColumn,
            "Наименование параметра не должно начинаться с цифры и может состоять только из латинских букв и цифр");
        }
        else if (this.TariffAgreement != null) {
          // At most one clash error is added, because the loop stops at the first value group
          // whose name equals the parameter name exactly (case-sensitive).
          foreach (TariffValueGroup group in this.TariffAgreement.TariffValueGroups) 
          {
            if (string.Equals(group.Name.ToString(), this.Name.ToString())) {
              result.AddError(this, nameColumn, "Обнаружено персечение с именем функции");
              break;
            }
          }
        }
      }
      //--CalcValue expression check--//
      if (this.Entities != null && !TextValue.IsNullOrEmpty(this.CalcValue))
      {
        try
        {
          // Any exception from parsing, binding or checking against the entity scope becomes an
          // error on the CalcValue column with the exception's message, so validation itself never
          // throws here.
          ParameterValue expression = ExpressionParser.Parse(this.CalcValue.ToString());
          ExpressionChecker.Check(this.Entities.Definition.CreateContext().Scope, expression.Bind(null));
        }
        catch (Exception ex)
        {
          result.AddError(this, calcValueColumn, ex.Message);
        }
      }
      return result;
    }
    
    #endregion

    /// <summary>
    /// With f false, it collects every value group whose expression list holds a reference to this
    /// parameter's name. With f true, a referencing element is skipped when the group condition is
    /// null or empty, or when the condition is a filter set defining this name with a value equal
    /// to CalcValue. Any other referencing element adds the group.
    /// </summary>
    public HashSet<string> GetConflictingNames(bool f) {
      var result = new HashSet<string>();
      if (this.TariffAgreement != null) {
        foreach (TariffValueGroup group in this.TariffAgreement.TariffValueGroups) {
          if (!TextValue.IsNullOrEmpty(group.Expression)) {
            var elements = ExpressionParser.Parse(group.Expression.ToString()) as ExpressionList;
            if (elements != null) {
              foreach (ParameterValue element in elements) {
                var entityLink = element as ParameterReference;
                if (entityLink != null && string.Equals(entityLink.ParameterName, this.Name.ToString())) {
                  if (!f) {
                    result.Add(group.Name.ToString());
                    break;
                  }
                  // This test passes for every condition; the inner check then skips the element
                  // when the condition is empty. The continue moves on to the next element of the
                  // same expression, not to the next group.
                  if (!TextValue.IsNullOrEmpty(group.Condition)
                      || TextValue.IsNull(group.Condition)) 
                  {
                    if (TextValue.IsNullOrEmpty(group.Condition))
                    {
                      continue;
                    }
                    var filters = ExpressionParser.Parse(group.Condition.ToString()) as FilterSet;
                    if (filters != null) {
                      // Only the first definition with the parameter's name counts. Example:
                      // CalcValue "X" and a condition defining this name as "X" give no conflict,
                      // while a definition with "Y" or no definition does.
                      ParameterDefinition definition = filters.Cast<ParameterDefinition>()
                        .FirstOrDefault(p => string.Equals(p.Name, this.Name.ToString()));
                      if (definition != null &&
                          string.Equals(((ItemKind)definition.Value).ToString(), this.CalcValue.ToString())) {
                        continue;
                      }
                    }
                  }
                  // Reached when the condition is non-empty but is no filter set, lacks this name,
                  // or holds a different value; the break adds each group at most once.
                  result.Add(group.Name.ToString());
                  break;
                }
              }
            }
          }
        }
      }
      return result;
    }
    
    #endregion
  }
  
}
