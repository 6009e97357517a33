/*
 * Finds the case record matching an act and sets up an account's filters before loading it.
 * ApplyFilters gathers filter conditions from every case record in the execution plan. It then
 * adds conditions on status, period, organization and payer, and for incoming or outgoing MTR
 * accounts adds link conditions. Finally it applies the list and loads the account, passing each
 * loaded record to OnRecordLoaded. GetCaseRecord looks records up by an "IdCase_SlId" key and
 * throws when none matches.
 */
using System;
using System.Collections.Generic;
using __n3d71170e84391d7e568ca4b1;
using __n44c7af0f80cb9769738a4ac0;
using __n7c9ba0e871db8260ce2b9758;
using __nac0c8045707501c2acac156f;
using __nbe0d2b6b39e01693149caa5a;
using __n2c65ec11b6f6c5e951f5f336;
using b81f2ebbc3124d83864914ab45026221;
using d5b5f2bd3ba44f888632522a647150ed;
using d6d118a0234a4d72ba085a2eb52bc70c;
using f66a78535f394dee8f973086ff9aeca8;
using f7862eadbcc14a7e8b132812492a1e92;
using RaldaVia.Common.Logging;
using CaseRecord = __nd5911dd9d8d63fc0b761b5fe.CaseRecord;
using ActCaseRecord = c3846ee8b9cd409eaa0352fd576c90c3.CaseRecord;
using AccountEntity = MedicalActResultTypes.AccountEntity;

namespace Billing2
{
    internal partial class AccountExpertiseProcessor : ExpertiseProcessorBase
    {
        private CaseRecord GetCaseRecord(Act act, SortedList<string, CaseRecord> records)
        {
            CaseRecord record;
            // IdCase 15 and SlId 2 give the key "15_2", so the records list must be keyed in the
            // same form.
            string key = string.Format("{0}_{1}", act.Record.IdCase, act.SlId);

            if (!records.TryGetValue(key, out record))
            {
                // The record count goes into the message, so an empty list can be told apart from
                // a key that does not match.
                throw new Exception(string.Format("Не найдена соответствующая запись SCHET_RESULTS ({1}). IDCASE-SL_ID:{0}", key, records.Count));
            }

            return record;
        }

        private string EncodeText(string text)
        {
            // Each call builds a new encoder with default options, so no encoder state carries
            // over between calls.
            return new TextEncoder(EncoderFactory.Create(new EncoderOptions())).Encode(text);
        }

        private void ApplyFilters(ExecutionPlan plan, AccountEntity account)
        {
            MessageList filters = new MessageList();

            foreach (ActCaseRecord record in plan)
            {
                try
                {
                    // Records without a filter add nothing to the list.
                    if (record.Filter != null)
                    {
                        record.Filter.ReadTo(filters);
                    }
                }

                catch (Exception ex)
                {
                    // The record name is logged before rethrowing, so one unreadable filter stops
                    // the whole load.
                    Log.Write(string.Format($"Ошибка вычитки всех фильтров {record.Name}"), "Проведение МЭК", LogLevel.Error);
                    throw ex;
                }
            }

            filters.Add(new ConditionGroup(new Condition[] { AccountEntity.Status, DataSource.Current }));
            filters.Add(new ConditionGroup((CompareOperator)AccountEntity.Period));
            filters.Add(new ConditionGroup((CompareOperator)AccountEntity.Organization));
            filters.Add(new ConditionGroup((CompareOperator)AccountEntity.Payer));

            // Accounts of other types get only the four conditions added above.
            if (account is IncomingMtrAccount || account is OutgoingMtrAccount)
            {
                if (account is IncomingMtrAccount)
                {
                    // Three conditions go through the account link: one with Equal, one with the
                    // act's IdCase column and one with its SlId column.
                    filters.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_IN"), IncomingMtrAccount.AccountLink, CompareOperator.Equal }));
                    filters.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_IN"), IncomingMtrAccount.AccountLink, CaseRecord.ActLink, Act.IdCaseColumn }));
                    filters.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_IN"), IncomingMtrAccount.AccountLink, CaseRecord.ActLink, Act.SlIdColumn }));
                }

                else
                {
                    // An outgoing account reaches the same three link paths through its
                    // ParentAccount.
                    filters.Add(new ConditionGroup(new Condition[] { AccountEntity.ParentAccount, new ContextKey("IES.MTR_SCHET_IN"), IncomingMtrAccount.AccountLink, CompareOperator.Equal }));
                    filters.Add(new ConditionGroup(new Condition[] { AccountEntity.ParentAccount, new ContextKey("IES.MTR_SCHET_IN"), IncomingMtrAccount.AccountLink, CaseRecord.ActLink, Act.IdCaseColumn }));
                    filters.Add(new ConditionGroup(new Condition[] { AccountEntity.ParentAccount, new ContextKey("IES.MTR_SCHET_IN"), IncomingMtrAccount.AccountLink, CaseRecord.ActLink, Act.SlIdColumn }));
                }
            }

            // Filters are set before Load, so every collected condition is in place when records
            // are read.
            account.SetFilters(filters);
            account.Load(true, true, OnRecordLoaded);
        }
    }
}
