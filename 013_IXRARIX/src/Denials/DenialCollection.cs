/*
 * Keeps an in-memory cache of deny reasons keyed by integer id, filled in full when parameters are
 * applied and then patched as reasons, their deny types or their lexems are saved or deleted.
 * After each executed Save or Delete, HandleAction finds which reason ids the changed entity
 * touches, then reloads those reasons from the database or drops them from the cache. Single-id
 * loads and removals go through the list versions, which hold the store's write lock only while
 * the cache is updated. CollectReasons and BuildReasonMessage walk every deny type's lexems,
 * validate each one against a fixed schema and gather the failures into one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RaldaVia.Common;
using EntityModels;
using IxrarixDenyTypeForms;
using App.Deny.Lexems;
namespace Denials {
	public class DenialCollection : KeyedEntryStore<int, DenyReason> {
		/// <summary>
		/// Column paths requested on every reason load: each reason's deny types with their keys,
		/// plus the calc-sum lexem and the deny lexem of each type, so cached reasons arrive with
		/// their lexems filled in.
		/// </summary>
		private ValidationResult loadColumns;
		public DenialCollection(){
			this.Name="";
			entitySource=this;
			loadColumns=new ValidationResult((KeyAttributeInfo)KeyAttributeInfo.Key);
			loadColumns.Add(new ColumnSet(new ParameterValue[]{DenyReason.denyTypesName,KeyAttributeInfo.Key}));
			loadColumns.Add(new ColumnSet(new ParameterValue[]{DenyReason.denyTypesName,DenyTypeRecord.calcSumLexemName,KeyAttributeInfo.Key}));
			loadColumns.Add(new ColumnSet(new ParameterValue[]{DenyReason.denyTypesName,DenyTypeRecord.denyLexemName,KeyAttributeInfo.Key}));
		}
		void RemoveReason(int id){
			RemoveReasons(new List<int>(){id});
		}
		void RemoveReasons(List<int> ids){
			// A null list does nothing.
			if (ids==null) return;
			EnterWriteLock();
			try{
				foreach (int id in ids){
					innerHashtable.Remove(id);
				}
			}finally{
				ExitWriteLock();
			}
		}
		void LoadReason(int id){
			LoadReasons(new List<int>(){id});
		}
		void LoadReasons(List<int> ids){
			if (ids==null) return;
			ReasonFilter query=new ReasonFilter("IXRARIX.F014_DENY_REASON");
			FilterSet idValues=new FilterSet();
			foreach (int id in ids){
				idValues.Add(new ConstantValue((object)id));
			}
			ParameterSet condition=new ParameterSet();
			// One IN condition over the reason ids fetches all requested reasons in a single
			// query; for example, ids 3 and 7 give id IN (3, 7).
			condition.Add(new ConditionExpression(new ColumnSet((KeyAttributeInfo)DenyReason.idName),idValues,CompareOperator.In));
			((IExpressionHolder)query).Condition=condition;
			query.AddColumns(loadColumns);
			query.LoadDetails=true;
			// The query runs before the write lock is taken, so the lock is held only while
			// results are stored; ids the query does not return keep whatever cache entry they
			// already had.
			QueryResult result=query.Execute();
			EnterWriteLock();
			try{
				foreach (EntityInstance item in result){
					DenyReason reason=(DenyReason)(object)item;
					// An existing entry with the same id is overwritten.
					innerHashtable[Convert.ToInt32(reason.Id)]=reason;
				}
			}finally{
				ExitWriteLock();
			}
		}
		protected override void ApplyParameters(Dictionary<string,object> parameters){
			base.ApplyParameters(parameters);
			// The dictionary returned by the base reset is refilled with every reason the query
			// returns, since this query has no id filter.
			IDictionary<int,DenyReason> entries=base.ResetEntries(parameters,true);
			ReasonFilter query=new ReasonFilter("IXRARIX.F014_DENY_REASON");
			query.AddColumns(loadColumns);
			query.LoadDetails=true;
			foreach (EntityInstance item in query.Execute()){
				DenyReason reason=(DenyReason)(object)item;
				entries[Convert.ToInt32(reason.Id)]=reason;
			}
		}
		/// <summary>
		/// Under the read lock, flattens the deny types of all cached reasons and validates their
		/// lexems; when the cache is null, message is null and an empty result is returned.
		/// </summary>
		public ValidationResult CollectReasons(out string message){
			EnterReadLock();
			try{
				if (innerHashtable!=null){
					return BuildReasonMessage(((IEnumerable<DenyReason>)innerHashtable.Values).SelectMany(reason=>reason.DenyTypes.Cast<DenyTypeRecord>()),out message);
				}
				message=null;
				return new ValidationResult();
			}finally{
				ExitReadLock();
			}
		}
		/// <summary>
		/// A record's deny lexem and calc-sum lexem are checked separately, and only results from
		/// lexems that passed are merged.
		/// </summary>
		public static ValidationResult BuildReasonMessage(IEnumerable<DenyTypeRecord> records,out string message){
			ValidationResult result=new ValidationResult();
			StringBuilder errors=new StringBuilder();
			foreach (DenyTypeRecord record in records){
				ValidationResult lexemResult;
				if ((object)record.DenyLexem!=null && ValidateLexem(record.DenyLexem,errors,out lexemResult)){
					result.Merge(lexemResult);
				}
				if ((object)record.CalcSumLexem!=null && ValidateLexem(record.CalcSumLexem,errors,out lexemResult)){
					result.Merge(lexemResult);
				}
			}
			message=null;
			// Message stays null when nothing failed; otherwise each failure is on its own line,
			// and the text begins with a line break.
			if (errors.Length>0){
				message=""+errors;
			}
			return result;
		}
		/// <summary>
		/// Collects the columns the lexem's expression uses and validates them against the
		/// IXRARIX.SCHET_SLUCH_ACCOMPLISHED schema; any exception is recorded as "lexem id : error
		/// text" and makes the method return false.
		/// </summary>
		private static bool ValidateLexem(DenyLexem lexem,StringBuilder errors,out ValidationResult result){
			result=new ValidationResult();
			try{
				lexem.Expression.CollectColumns(result);
				EntitySchema.Get("IXRARIX.SCHET_SLUCH_ACCOMPLISHED").Validate(result);
			}catch (Exception x){
				errors.AppendLine();
				errors.Append(string.Format("{0} : {1}",(object)lexem.Id.Value,x.Message));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Registers Save and Delete for reasons, deny types and lexems, so HandleAction is called
		/// for changes to any of the three.
		/// </summary>
		public override List<ActionRule> GetActionRules(){
			List<ActionRule> rules=base.GetActionRules();
			rules.Add(new ActionRule("Delete","IXRARIX.F014_DENY_REASON"));
			rules.Add(new ActionRule("Save","IXRARIX.F014_DENY_REASON"));
			rules.Add(new ActionRule("Delete","IXRARIX.F014_DENY_TYPE"));
			rules.Add(new ActionRule("Save","IXRARIX.F014_DENY_TYPE"));
			rules.Add(new ActionRule("Delete","IXRARIX.F014_DENY_LEXEM"));
			rules.Add(new ActionRule("Save","IXRARIX.F014_DENY_LEXEM"));
			return rules;
		}
		public override void HandleAction(ActionKind kind,Process process,ProcessOutput output){
			base.HandleAction(kind,process,output);
			if (kind!=ActionKind.AfterExecute) return;
			EntityInstance entity=process.CurrentEntity as EntityInstance;
			if ((object)entity==null) return;
			// Clears RefreshRequired before the cache is patched directly below.
			process.RefreshRequired=false;
			string actionName;
			DenyReason reason=(object)entity as DenyReason;
			if ((object)reason!=null){
				actionName=process.ActionName;
				if (actionName=="Save"){
					// Saving an inactive reason leaves its cached entry unchanged.
					if (reason.IsActive) LoadReason(Convert.ToInt32(reason.Id));
				}else if (actionName=="Delete"){
					RemoveReason(Convert.ToInt32(reason.Id));
				}
				return;
			}
			DenyTypeRecord typeRecord=(object)entity as DenyTypeRecord;
			if ((object)typeRecord!=null){
				// Selects the ids of reasons that have a deny type whose deny type id equals the
				// changed record's id; no rows means no cached reason is affected.
				RuleQuery typeQuery=new RuleQuery();
				typeQuery.SetSource("IXRARIX.F014_DENY_REASON");
				typeQuery.Columns=new ColumnSet((KeyAttributeInfo)DenyReason.idName);
				FilterClause typeClause=new FilterClause();
				typeClause.SetLink(new ColumnSet((KeyAttributeInfo)DenyReason.denyTypesName));
				typeClause.SetSource("IXRARIX.F014_DENY_TYPE");
				((IExpressionHolder)typeClause).Condition=new ConditionExpression(new ColumnSet((KeyAttributeInfo)DenyTypeRecord.denyTypeIdName),new ConstantValue((object)typeRecord.Id.Value));
				((IExpressionHolder)typeQuery).Condition=typeClause;
				QueryResultSet typeRows=typeQuery.Execute();
				if (((List<object[]>)typeRows).Count==0) return;
				List<int> typeReasonIds=new List<int>();
				foreach (object[] row in (List<object[]>)typeRows){
					// row[0] is the reason id, the only selected column.
					typeReasonIds.Add((int)row[0]);
				}
				actionName=process.ActionName;
				if (actionName=="Save"){
					LoadReasons(typeReasonIds);
				}else if (actionName=="Delete"){
					// Deleting a deny type removes whole reasons from the cache.
					RemoveReasons(typeReasonIds);
				}
				return;
			}
			DenyLexem lexem=(object)entity as DenyLexem;
			if ((object)lexem==null) return;
			RuleQuery lexemQuery=new RuleQuery();
			lexemQuery.SetSource("IXRARIX.F014_DENY_REASON");
			lexemQuery.Columns=new ColumnSet((KeyAttributeInfo)DenyReason.idName);
			ParameterSet condition=new ParameterSet();
			// The Or node makes a reason match when any of its deny types uses the lexem as either
			// its calc-sum lexem or its deny lexem.
			ParameterSet anyLexem=new ParameterSet(NodeKind.Or);
			FilterClause calcSumClause=new FilterClause();
			calcSumClause.SetLink(new ColumnSet((KeyAttributeInfo)DenyReason.denyTypesName));
			calcSumClause.SetSource("IXRARIX.F014_DENY_TYPE");
			((IExpressionHolder)calcSumClause).Condition=new ConditionExpression(new ColumnSet(new ParameterValue[]{DenyTypeRecord.calcSumLexemName,DenyLexem.idName}),new ConstantValue((object)lexem.Id.Value));
			anyLexem.Add(calcSumClause);
			FilterClause denyClause=new FilterClause();
			denyClause.SetLink(new ColumnSet((KeyAttributeInfo)DenyReason.denyTypesName));
			denyClause.SetSource("IXRARIX.F014_DENY_TYPE");
			((IExpressionHolder)denyClause).Condition=new ConditionExpression(new ColumnSet(new ParameterValue[]{DenyTypeRecord.denyLexemName,DenyLexem.idName}),new ConstantValue((object)lexem.Id.Value));
			anyLexem.Add(denyClause);
			condition.Add(anyLexem);
			((IExpressionHolder)lexemQuery).Condition=condition;
			QueryResultSet lexemRows=lexemQuery.Execute();
			if (((List<object[]>)lexemRows).Count==0) return;
			List<int> lexemReasonIds=new List<int>();
			foreach (object[] row in (List<object[]>)lexemRows){
				lexemReasonIds.Add((int)row[0]);
			}
			actionName=process.ActionName;
			// As for reasons and types, Save reloads the matching reasons and Delete removes them
			// from the cache.
			if (actionName=="Save"){
				LoadReasons(lexemReasonIds);
			}else if (actionName=="Delete"){
				RemoveReasons(lexemReasonIds);
			}
		}
	}
}
