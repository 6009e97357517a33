/*
 * Builds the postponed-delete work for an object as one batched SQL command and runs it inside the
 * process transaction. The work covers every setting whose owner descriptions the object inherits
 * from, and every parent path from that setting's entity to the object. For each pair it selects
 * the matching primary keys into a temporary table, applies a subclass-supplied command to the
 * rows in that table, and drops the table. Prepare collects the three statement kinds in sorted
 * dictionaries, joins them with GetSqlCommand and stores the command in process data. Execute
 * later takes the command back, binds it to the current transaction and runs it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using GEst.LogFile;
using GEst.Common;
using GEst.Expression;
using GEst.Parsing;
using GEst.Server;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Holders.PostponedDelete;
using RaldaVia.Server.Holders;
using RaldaVia.SDProcessing;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    internal abstract class PostponedSettingsCriteriaGeneratorHandler : BaseHandler
    {
        protected abstract string GetSettingCommand(PostponedDeleteDictionaryKey key, string commandText,
            PostponedDeleteSetting setting);

        /// <summary>
        /// Matches rows reached through the path whose primary key and object type equal those of
        /// baseObject, passing both values as parameters. The out list is created fresh on each
        /// call, and subclasses append to it.
        /// </summary>
        protected virtual Criteria GetCriteria(Path path, BaseObject baseObject, PostponedDeleteSetting setting, out List<IDbDataParameter> parameters)
        {
            IDbDataParameter primaryKeyParam = Parser.Current.CreateParameter(baseObject.Description.PrimaryKey, "pkParam", baseObject.PrimaryKey);
            IDbDataParameter typeParam = Parser.Current.CreateParameter("typeParam", baseObject.DataIndex, DbType.Int32);
            parameters = new List<IDbDataParameter> { primaryKeyParam, typeParam };

            Criteria result = new Criteria();
            result.Add(new Criterion(new Path(path, new StepString(baseObject.Description.PrimaryKey.Name)), new RawSqlLexem(primaryKeyParam.ParameterName)));
            result.Add(new Criterion(new Path(path, BaseObject.SSObjectTypeID), new RawSqlLexem(typeParam.ParameterName)));
            return result;
        }

        protected virtual bool IgnorePath(Path path, PostponedDeleteSetting setting)
        {
            // Создавать не имеет смысла для представлений не будет возможности удалить записи с полученными первичными ключами.
            if (setting.ObjectDescription.MappingInfo != null && setting.ObjectDescription.MappingInfo.DefaultTable.IsView)
                return true;
            return false;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // A transaction is required because Execute takes the command's connection from the
            // current transaction.
            process.NeedTransaction = true;

            BaseObject baseObject;
            BaseObject processObject = process.Object as BaseObject;
            if (processObject != null)
            {
                baseObject = processObject;
            }
            else
            {
                // When the process carries no BaseObject, the object is loaded from the entity and
                // primary-key value of the KernelId passed as PostponedDeleteEntityKernelId.
                KernelId kernelId = (KernelId)process.GetParameter("PostponedDeleteEntityKernelId");
                baseObject = BaseObject.GetInstance(kernelId.Entity, kernelId.PrimaryKeyField.Value);
            }

            // The three dictionaries always receive the same keys, so the statements for a given
            // temp table sit at the same sorted position in each group.
            SortedDictionary<PostponedDeleteDictionaryKey, string> commandTextSelect = new SortedDictionary<PostponedDeleteDictionaryKey, string>();
            SortedDictionary<PostponedDeleteDictionaryKey, string> commandTextUpdate = new SortedDictionary<PostponedDeleteDictionaryKey, string>();
            SortedDictionary<PostponedDeleteDictionaryKey, string> commandTextDropTable = new SortedDictionary<PostponedDeleteDictionaryKey, string>();
            // This suffix counter keeps generated table names distinct across settings and paths;
            // for example, schema S and table T give S_T_0, then S_T_1 for the next path.
            int index = 0;

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            foreach (PostponedDeleteSetting item in PostponedDeleteEntityHolder.CurrentHolder.GetSettings().Where(s => s.OwnerDescriptions.Any(d => BaseObject.IsInheritedFrom(d, baseObject.Description, false))))
            {
                foreach (Path path in item.GetParentPaths(baseObject.Description))
                {
                    if (!IgnorePath(path, item))
                    {
                        StepString idPath = new StepString(item.ObjectDescription.PrimaryKey.Name);
                        Criteria block = GetCriteria(path, baseObject, item, out parameters);
                        // Queries the setting's entity and returns only its primary key. The
                        // compiled SQL text becomes the source for the SELECT INTO and is passed
                        // to the subclass command.
                        QueryValue query = new QueryValue(item.ObjectDescription.Name, block) { Value = idPath };
                        QueryValueProcessor queryValueProcessor;
                        using (RaldaVia.Server.Holders.DataAccessEntryHolder.BypassDataAccessSection())
                            queryValueProcessor = (QueryValueProcessor)Parser.PrepareLexemForExecute(query);
                        int key = item.Order;
                        var dicKey = new PostponedDeleteDictionaryKey(key, $"{item.ObjectDescription.SchemaName}_{item.ObjectDescription.MappingInfo.DefaultTable.ShortName}_{index++}");
                        string value;
                        // A repeated key throws before any dictionary is changed, so the three
                        // dictionaries always hold the same key set.
                        if (commandTextSelect.TryGetValue(dicKey, out value))
                            throw new Exception(
 $@"Не удалось удалить запись в сущности
{item.ObjectDescription.Name},
так как запись с идентификатором {item.Id} в временной таблице {dicKey.TableName}
уже существует в списке на удаление");
                        commandTextSelect.Add(dicKey, GetSelectCommand(queryValueProcessor.Command.CommandText, item, dicKey.TableName));
                        commandTextUpdate.Add(dicKey, GetSettingCommand(dicKey, queryValueProcessor.Command.CommandText, item));
                        commandTextDropTable.Add(dicKey, GetDropTableCommand(dicKey));
                    }
                }
            }
            // If no settings match, or every path was ignored, no command is stored and Execute
            // does nothing.
            if (commandTextSelect.Count > 0)
            {
                IDbCommand dbCommand = Parser.Current.GetCommand();
                dbCommand.CommandTimeout = Configuration.LongCommandTimeout;
                dbCommand.CommandText = GetSqlCommand(commandTextSelect, commandTextUpdate, commandTextDropTable);
                foreach (IDbDataParameter parameter in parameters)
                {
                    dbCommand.Parameters.Add(parameter);
                }
                process.SetDataValue("PostponedSqlCommand", dbCommand);
            }
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // A missing value is the normal outcome when Prepare found nothing to do, and it is
            // skipped.
            IDbCommand command = process.GetDataValue("PostponedSqlCommand") as IDbCommand;
            if (command != null)
            {
                CancellationToken cancellationToken;
                var transaction = GEst.Server.Processing.ServerProcessor.GetTransaction(out cancellationToken);
                // The command is disposed after it runs; its connection and transaction come from
                // the server's current transaction.
                using (command)
                {
                    (command).Transaction = transaction;
                    (command).Connection = transaction.Connection;
                    GEst.LogFile.SqlLogFile.ExecuteAndLog(command, SqlCommandType.Complex, cancellationToken);
                }
            }
        }

        /// <summary>
        /// Emits all SELECT INTO statements first, then all subclass commands, then all drops, each
        /// followed by a semicolon. This order ensures every temp table exists before any command
        /// reads it and is dropped only after all commands have run.
        /// </summary>
        internal string GetSqlCommand(SortedDictionary<PostponedDeleteDictionaryKey, string> commandSelect,
                SortedDictionary<PostponedDeleteDictionaryKey, string> commandUpdate,
                SortedDictionary<PostponedDeleteDictionaryKey, string> commandDropTable)
        {
            StringBuilder commandText = new StringBuilder();
            foreach (var pair in commandSelect)
            {
                commandText.AppendLine($"{pair.Value};");
            }

            foreach (var pair in commandUpdate)
            {
                commandText.AppendLine($"{pair.Value};");
            }

            foreach (var pair in commandDropTable)
            {
                commandText.AppendLine($"{pair.Value};");
            }

            return commandText.ToString();
        }

        /// <summary>
        /// Turns the compiled SELECT into a SELECT INTO by inserting the target before the first
        /// FROM. For example, 'SELECT t.ID FROM X' becomes 'SELECT t.ID  INTO #S_T_0 FROM X' on
        /// MSSQL2000, or uses INTO TEMP TABLE S_T_0 on POSTGRE.
        /// </summary>
        private string GetSelectCommand(string commandText, PostponedDeleteSetting setting, string tempTableName)
        {
            switch (Configuration.SqlDialect)
            {
                case "MSSQL2000": 
                    return commandText.Insert(commandText.IndexOf("FROM"), $" INTO #{tempTableName} ");
                case "POSTGRE":
                    return commandText.Insert(commandText.IndexOf("FROM"), $" INTO TEMP TABLE {tempTableName} ");
                default: throw new Exception("Работа с диалектами отличными от postgres и mssql не реализована.(select)");
            }
        }

        /// <summary>
        /// Drops the per-key temporary table, using the # prefix on MSSQL2000 to match the name
        /// given in the SELECT INTO.
        /// </summary>
        private string GetDropTableCommand(PostponedDeleteDictionaryKey key)
        {
            switch (Configuration.SqlDialect)
            {
                case "MSSQL2000": return $"DROP TABLE #{key.TableName};";
                case "POSTGRE": return $"DROP TABLE {key.TableName};";
                default: throw new Exception("Работа с диалектами отличными от postgres и mssql не реализована.(drop)");
            }
        }
    }
}
