using System;
using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace StoredProcedureReplace
{
    /// <summary>
    /// Коллекция записей "Замены строк в идентификаторах"   --- Замены строк в идентификаторах
    /// </summary>
    public class SpReplaceProcessor : RaldaVia.Entities.EntityCollection<string, SP_REPLACE>
    {
        public SpReplaceProcessor()
        {
            EntityName = "IES.SP_REPLACE";
            Instance = this;
        }
        protected override ColumnSet CreateProcessDefinition()
        {
            ColumnSet ret = base.CreateProcessDefinition();
            ret.Add(FieldReference.SP_ID);
            return ret;
        }
        protected override string SerializeEntity(SP_REPLACE inst)
        {
            return Convert.ToString(inst.SP_ID);
        }
        /// <summary>
        /// Оповещение о возможных процессах
        /// </summary>
        public override List<ActionDescriptor> GetProcessList()
        {

            List<ActionDescriptor> ret = base.GetProcessList();
            ret.Add(new ActionDescriptor("ExecStoredProcedureProcess", (string)null));
            return ret;
        }
        /// <summary>
        /// Обработка событий
        /// </summary>
        /// <param name="EvnType">Тип события</param>
        /// <param name="Process">Процесс - инициатор события</param>
        /// <param name="Output">Вывод процесса</param>
        public override void ExecuteProcess(ProcessStage EvnType, Process Process, ProcessOutput Output)
        {
            if (EvnType.Equals(ProcessStage.AfterPrepareChildProcessArgs))
            {
                if (Process.CurType.Equals("ExecStoredProcedureProcess"))
                {
                    string SPName = (string)Process.Args["ParamSPName"];
                        SPName = Instance.ProcessReplacesIdentifier(SPName);
                        Process.Args["ParamSPName"] = SPName;
                    if (SPName.StartsWith("sp_CustomGenerateNumber"))
                        Process.Args["ResultHandlersParam"] = new ProcessResultHandler[1] { GetCustomGenNum };
                }
            }
            base.ExecuteProcess(EvnType,  Process,  Output);
        }

        /// <summary>
        /// Получение результата от процедуры
        /// </summary>
        private ProcessResultHandlerResult GetCustomGenNum(Process Process, ProcessOutput Output, System.Data.IDataReader Reader)
        {
            object CurIdent = null;
            while (Reader.Read())
            {
                CurIdent = Reader.GetValue(0);
            }
            Output.Identifier(Process, CurIdent);
            return ProcessResultHandlerResult.Interrupt;
        }

        /// <summary>
        /// Замена идентификатора по записи справочника замен
        /// </summary>
        /// <param name="Identifier">Исходный идентификатор</param>
        /// <returns>Заменённый идентификатор или исходный, если замены нет</returns>
        public string ResolveReplacement(string Identifier)
        {
            using (new UseRecordCache(this))
            {
                // Если идентификатор в кэше - возвращаем замену, иначе исходный
                if (KeyFieldExists(Identifier)) { return Convert.ToString(((CacheBase<string, SP_REPLACE>)this).GetByKey(Identifier).CurIdent); }
                else return Identifier;
            }
        }
    }
}
