/*
 * Handles KERNEL_DELETE for each configured kernel type by calling a stored procedure configured
 * for that type. Prepare does no work and finishes at once. Execute takes the entity from the
 * process parameters, finds its kernel type, looks up the procedure for that type name, and calls
 * it with the entity's primary key and type name. Parameters that are not an entity, or an entity
 * whose kernel type matches no configured one, make Execute return silently.
 */
namespace PostponedDelete {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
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
    
    /// <summary>
    /// Класс процесса удаления объектов из текущей сводной базы данных
    /// </summary>
    internal class PostponedDeleteProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Получить массив наименований локальных типов параметров
        /// </summary>
        /// <returns>Массив наименований локальных типов параметров</returns>
        public override IList<ProcessDependency> GetDependencies()
        {
            IList<ProcessDependency> localParametersTypesArray = base.GetDependencies();
            // Besides the base dependencies, the handler needs the unload process's PK column
            // dependency and the PostponedDeleteEntityHolder settings.
            localParametersTypesArray.Add(b35049499a5e4277aa92e7fae36793e1.KernelEntitiesUnloadProcess.KernelPkColumnName);
            localParametersTypesArray.Add(new ProcessDependency("IES", "PostponedDeleteEntityHolder"));
            return localParametersTypesArray;
        }
        
        /// <summary>
        /// Получить массив поддерживаемых операций
        /// </summary>
        public override List<ProcessDescriptor> GetProcessList()
        {
            List<ProcessDescriptor> methodsArray = base.GetProcessList();
            // One KERNEL_DELETE descriptor is added per configured kernel type, each tagged with
            // that type's name.
            foreach (KernelType kernelType in ds.KernelRegistry.Settings.KernelTypes)
            {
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
            sender.ProcessFinish(true);
        }
        
        /// <summary>
        /// Происходит при выполнении определённого шага процесса
        /// </summary>
        /// <param name="sender">Процесс</param>
        /// <param name="e">Результат выполнения шага</param>
        public override void Execute(Process sender, ProcessOutput e)
        {
            object param = sender.GetParametersAsInterface();
            DataModel.EntityObject entity = param as DataModel.EntityObject;
            if ((entity != null))
            {
                // If several configured types match, the first one wins.
                KernelType kernelTypePK = ds.KernelRegistry.Settings.KernelTypes.FirstOrDefault(i => i.Matches(entity.KernelType, false));
                if ((kernelTypePK != null))
                {
                    string procedureName = ds.KernelRegistry.Settings.DeleteProcedures.GetValueOrDefault(kernelTypePK.Name);
                    // A matched type with no procedure name, or an empty one, is a configuration
                    // error and throws.
                    if (string.IsNullOrEmpty(procedureName))
                    {
                        throw new Exception("Не настроена хранимая процедура в параметрах холдера PostponedDeleteEntityHolder для смущности "
                                    + kernelTypePK.Name);
                    }
                    // An existing "Params" dictionary on the process is reused and changed in
                    // place, so its values are passed along too; otherwise a new Hashtable is
                    // used. IDictionary.Add rejects a key that is already present, so a Params
                    // that already holds the PK property name or "type" throws here.
                    IDictionary dicParam = (sender.GetVariable("Params") as IDictionary) ?? (new Hashtable());
                    // The key is the PK column converted by ToPropertyName, not the raw column.
                    dicParam.Add(kernelTypePK.PkColumn.ToPropertyName(), entity.PkValue);
                    dicParam.Add("type", entity.TypeName);
                    FOMS_algorithms.ADOProviders.ProviderFactory.ExecuteProcedure(procedureName, dicParam);
                }
            }
        }
    }
}
