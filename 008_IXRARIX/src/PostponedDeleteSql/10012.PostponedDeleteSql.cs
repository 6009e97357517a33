/*
 * Marks an entity as deleted in the consolidated database by setting a delete-flag column on the
 * kernel entity rows that refer to it. Prepare builds one batched UPDATE command from the
 * configured kernel entities and leaves it in the "UpdateIsDeleteCommand" free object. Execute
 * later takes that command, binds it to a new transaction and runs it as a non-query. Prepare must
 * run first on the same process, because without the stored command Execute does nothing.
 */
namespace PostponedDeleteSql {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using RaldaVia.Common;
    using RaldaVia.Expressions;
    using RaldaVia.Tools;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
    using FOMS_algorithms.Extensions;
    using FOMS_algorithms.Entities;
    using FOMS_commons.WorkFlow.Processes.Parameters;
    using FOMS_commons.WorkFlow.Processors.Providers.SqlProcessing;
    using FOMS_commons.WorkFlow.Processors.Converters.SqlProcessing;
    using FOMS_commons.WorkFlow.Processors.Converters.ObjectGraphProcessing.NHapiProcessing;
    using FOMS_commons.WorkFlow.Processors.Parsing.ObjectGraphProcessing.HL7Parsing;
    using FOMS_commons.WorkFlow.Processors.Parsing.SqlProcessing;
    using FOMS_dotNetX.CustomExtensions;
    using FOMS_commons.WorkFlow.Processors.Converters.SqlProcessing.Inner;
    using FOMS_commons.WorkFlow.Processors.Saving.ObjectGraphProcessing;
    using FOMS_commons.WorkFlow.Processors.Saving.SqlProcessing;
    using FOMS_dotNetX.CustomExtensions.CryptoExtensions;
    using IXRARIX.Server.WorkFlow.Parameters;
    using RaldaVia.Entities.Helpers;
    using ProcessDescriptor = a233b5a15bf34d4f85cd8e4f285b014f.ProcessDescriptor;
    using ProcessDependency = e0964f6c8a9847beaa554862dbc11daa.ProcessDependency;
    using KernelType = b70f34f53f5e4806b0f7030adac3c435.KernelType;
    using CommandBehavior = f6eac5f76ebc4b30a18bd761e88b5abd.CommandBehavior;
    using ParameterType = deac8ecc01ae4c2a8ff870bd9cce1fdf.ParameterType;
    
    /// <summary>
    /// Класс проставления признака на удаление в сводной БД
    /// </summary>
    internal class PostponedDeleteSqlProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Получить массив наименований локальных типов параметров
        /// </summary>
        /// <returns>Массив наименований локальных типов параметров</returns>
        public override IList<ProcessDependency> GetDependencies()
        {
            IList<ProcessDependency> localParametersTypesArray = base.GetDependencies();
            localParametersTypesArray.Add(new ProcessDependency("IES", "PostponedDeleteHandler"));
            localParametersTypesArray.Add(new ProcessDependency("IES", "PostponedDeleteEntityHolder"));
            return localParametersTypesArray;
        }
        
        /// <summary>
        /// Получить массив поддерживаемых операций
        /// </summary>
        public override List<ProcessDescriptor> GetProcessList()
        {
            List<ProcessDescriptor> methodsArray = base.GetProcessList();
            foreach (KernelType kernelType in ds.KernelRegistry.Settings.KernelTypes)
            {
                // This is the same registration as the procedure-based delete: one KERNEL_DELETE
                // per kernel type.
                methodsArray.Add(new ProcessDescriptor("KERNEL_DELETE", kernelType.Name));
            }
            return methodsArray;
        }
        
        /// <summary>
        /// Выполнение процесса (обработка завершена вызовом метода ProcessFinish)
        /// </summary>
        /// <param name="sender">Процесс</param>
        /// <param name="e">Результаты</param>
        public override void Prepare(Process sender, ProcessOutput e)
        {
            // The step is reported finished before the command is built, and the building below
            // still runs in this same call.
            sender.ProcessFinish(true);
            object parameters = sender.GetParametersAsInterface();
            DataModel.EntityObject entity = parameters as DataModel.EntityObject;
            if ((entity != null))
            {
                // The three parameters are created once and shared by every UPDATE in the batch.
                // They hold the entity's primary key typed from its kernel PK column, its type
                // name as a string, and false for the flag.
                IDbDataParameter pkSetDeleteParam = FOMS_algorithms.ADOProviders.ProviderFactory.GetDataParameter(FOMS_commons.WorkFlow.Processors.IoC.Container, entity.KernelType.PkColumn, "pkSetDeleteParam", entity.PkValue);
                IDbDataParameter typeSetDeleteParam = FOMS_algorithms.ADOProviders.ProviderFactory.GetDataParameter(FOMS_commons.WorkFlow.Processors.IoC.Container, "typeSetDeleteParam", entity.TypeName, ParameterType.String);
                IDbDataParameter flagSetDeleteParam = FOMS_algorithms.ADOProviders.ProviderFactory.GetDataParameter(FOMS_commons.WorkFlow.Processors.IoC.Container, "flagSetDeleteParam", false, ParameterType.Boolean);
                StringBuilder queryBuilder = new StringBuilder();
                // Only kernel entities with a kernel type matching the entity's contribute. If
                // none match, or none have fields, the command text ends up empty.
                foreach (bk.KernelEntity kernelEntity in ds.KernelRegistry.Settings.KernelEntities.Where(k => k.KernelTypes.Any(t => t.Matches(entity.KernelType, false))))
                {
                    // Each field path of a matching kernel entity adds one UPDATE statement.
                    foreach (GEst.Expression.Path objectPath in kernelEntity.Fields)
                    {
                        __n9173e338bcfd29c3510c2ffd.PropertyField kernelNamePropCondition = new __n9173e338bcfd29c3510c2ffd.PropertyField(kernelEntity.DeleteFlagColumn.ToPropertyName());
                        // The conditions select rows whose field at this path has the entity's
                        // primary key and type name and whose delete flag is still false, so rows
                        // already marked are not touched again.
                        ConditionGroups.ConditionGroup conditionGroup = new ConditionGroups.ConditionGroup();
                        conditionGroup.Add(new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] {
                                                objectPath
                                                , new __n9173e338bcfd29c3510c2ffd.PropertyField(entity.KernelType.PkColumn.ToPropertyName())})
                                    , new d05396a9679c44c9842152d242961968.ParameterField(pkSetDeleteParam.ParameterName)));
                        conditionGroup.Add(new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] {
                                                objectPath
                                                , DataModel.EntityObject.TypeNameField})
                                    , new d05396a9679c44c9842152d242961968.ParameterField(typeSetDeleteParam.ParameterName)));
                        conditionGroup.Add(new FieldConditions.BinaryCondition(new __n9173e338bcfd29c3510c2ffd.PropertyField(kernelEntity.DeleteFlagColumn.ToPropertyName())
                                    , new d05396a9679c44c9842152d242961968.ParameterField(flagSetDeleteParam.ParameterName)));
                        // The path is rooted at the kernel entity's own type, filtered by the
                        // conditions, and has the delete-flag property as its BoolPath. It is
                        // translated only to take the FROM clause and what follows from the
                        // generated SQL.
                        __n5c052bb9c2a3dff96b4f3195.ConstructedPath kernelPath = new __n5c052bb9c2a3dff96b4f3195.ConstructedPath(kernelEntity.KernelType.Name, conditionGroup) { 
                                    BoolPath = kernelNamePropCondition
                        };
                        b7449e56277f4ba4a1fdf2e937939b83.Converter converter = null;
                        using (FOMS_algorithms.ADOProviders.ProviderFactory.GetFactory())
                        {
                            converter = ((b7449e56277f4ba4a1fdf2e937939b83.Converter)(Translator.Translate(kernelPath)));
                        }
                        // The translated SQL is cut at its first "FROM" and prefixed with "UPDATE
                        // t0 SET <flag column> = 1". This requires the SQL to contain FROM and to
                        // define t0 there. Example: "SELECT t0.id FROM T t0 WHERE ..." becomes
                        // "UPDATE t0 SET <flag> = 1 FROM T t0 WHERE ...". Statements are separated
                        // by line breaks and run as one batch.
                        queryBuilder.AppendLine("UPDATE t0\r\nSET "
                                    + kernelEntity.DeleteFlagColumn.ToColumnName().CamelToSqlStyle()
                                    + " = 1\r\n"
                                    + converter.Query.ToSql().Substring(converter.Query.ToSql().IndexOf("FROM")));
                    }
                }
                // The command gets the configured timeout and the three shared parameters but no
                // connection or transaction; those are attached in Execute.
                IDbCommand cmdSetDelete = FOMS_algorithms.ADOProviders.ProviderFactory.CreateCommand(FOMS_commons.WorkFlow.Processors.IoC.Container);
                cmdSetDelete.CommandText = queryBuilder.ToString();
                cmdSetDelete.CommandTimeout = OptionsManager.CommandTimeout;
                cmdSetDelete.Parameters.Add(pkSetDeleteParam);
                cmdSetDelete.Parameters.Add(typeSetDeleteParam);
                cmdSetDelete.Parameters.Add(flagSetDeleteParam);
                sender.SetFreeObject("UpdateIsDeleteCommand", cmdSetDelete);
            }
        }
        
        /// <summary>
        /// Происходит при выполнении определённого шага процесса
        /// </summary>
        /// <param name="sender">Процесс</param>
        /// <param name="e">Результат выполнения шага</param>
        public override void Execute(Process sender, ProcessOutput e)
        {
            // This is the command left by Prepare; if Prepare stored none, the step does nothing.
            IDbCommand cmdSetDelete = sender.GetFreeObject("UpdateIsDeleteCommand") as IDbCommand;
            CancellationToken cancellationToken = default;
            if ((cmdSetDelete != null))
            {
                IDbTransaction transaction = ConnectionsFactory.BeginTransaction(cancellationToken);
                // The command is disposed after it runs, so each Prepare yields one execution.
                using (cmdSetDelete)
                {
                    // A fresh transaction is opened with an uncancellable default token, and the
                    // command is bound to it and to its connection.
                    cmdSetDelete.Transaction = transaction;
                    cmdSetDelete.Connection = transaction.Connection;
                    cmdSetDelete.ExecuteQuery(CommandBehavior.NonQuery, cancellationToken, null);
                }
            }
        }
    }
}
