/*
 * Groups a batch of policy tasks into stop lists, one per SMO code, and saves the tasks together
 * in one transaction. The handler registers the "PolicyTaskProcess" key. Prepare takes the task
 * ids from the process object and loads the matching tasks, with the nested attribute paths the
 * loop needs. It then creates or reuses a STOP_LIST for each SMOCOD, stamps each task with the
 * date and reason, and queues a save of each task into one process that runs at the end.
 * GetOutputpath reads the output path of the first integration queue tied to the policy pack
 * entity.
 */
using ZENDATRA.Entities;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Expression;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions.BaseObject;
using Criteria = GEst.Expression.Criteria;
using File = System.IO.File;
using Path = GEst.Expression.Path;
using Query = GEst.Expression.Query;

namespace IXRARIX.Server
{
  class PolicyTaskProcessHandler : BaseHandler
  {
    public override
    List<ProcessKey> GetProcessKeys()
    {
      // Starts from the base handler's keys so that inherited processes stay registered.
      List<ProcessKey> processKeys = base.GetProcessKeys();

      processKeys.Add(
        new ProcessKey("PolicyTaskProcess", null));

      return processKeys;
    }

    public override
    void Prepare(Process process, ProcessOutput processOutput)
    {
      if (process.Name == "PolicyTaskProcess")
      {
        // Precondition: process.Object must be a Guid array, or the cast throws
        // InvalidCastException.
        Guid[] policyTaskGuids = (Guid[])process.Object;

        Query query = new Query("IES.POLICY_TASK");
        Criteria criteria = new Criteria();

        criteria.Add(
          new Criterion(
            POLICY_TASK.siaPolicyTaskID,
            new ConstOperand(policyTaskGuids),
            CriterionOperator.In));
        // Only tasks whose task type equals 0 are loaded, so ids of other tasks in the array are
        // skipped.
        criteria.Add(
          new Criterion(
            POLICY_TASK.sichTaskType,
            new ConstOperand(0)));

        query.Condition = criteria;
        // The extension adds the nested SMOCOD and CODPVP paths, which the loop reads through
        // InsuredPolicy.
        query.ReturnAttributes = ExtendReturnAtributes(GetReturnAtributes());

        QueryResult queryResult = query.Run();

        Process stopListProcess = new Process("BLANK_PROCESS");
        // Every save queued below commits or fails together when Run is called.
        stopListProcess.NeedTransaction = true;
        Dictionary<string, STOP_LIST> stopLists = new Dictionary<string, STOP_LIST>();
        // One timestamp is shared by every stop list and task in this batch.
        DateTime currentDate = DateTime.Now;
        STOP_LIST currentStopList = null;
        foreach (POLICY_TASK policyTask in queryResult)
        {
          // Stop lists are cached by SMO code: the first task for a code creates the list, and
          // later tasks with that code reuse it.
          if (!stopLists.TryGetValue(policyTask.InsuredPolicy.SMO.SMOCOD.Value, out currentStopList))
          {
            //Получение нового экземпляра справочника "Задание на формирование СЗЛ".
            currentStopList = (STOP_LIST)GEst.Common.BaseObject.GetInstance("IES.STOP_LIST", true);
            //Код ТФОМС или страховой компании.
            currentStopList.SMOCOD.Value = policyTask.InsuredPolicy.SMO.SMOCOD.Value;
            //Код пункта выдачи полиса.
            currentStopList.PRZCOD.Value = policyTask.InsuredPolicy.IssuingPoint != null && !policyTask.InsuredPolicy.IssuingPoint.CODPVP.IsNull ? policyTask.InsuredPolicy.IssuingPoint.CODPVP.Value.ToString() : "0";
            //Дата формирования СЗЛ.
            currentStopList.LoadDate.Value = currentDate;
            //Получение кода порядкового 4-х значного номера СЗЛ.
            string value = currentDate.Month.ToString("00") + currentDate.Year.ToString().Substring(2);
            // The counter key is the month followed by the two-digit year, so March 2024 gives
            // "0324". A returned 7 is padded to "0007", so SMOCOD "46001" with PRZCOD "0" yields
            // the file name "S46001003240007".
            string sequence = string.Format("{0:0000}", GenerateNumberProceses.Run("IES.STOP_LIST", string.Format("StopList-{0}", value)));
            //Имя файла.
            currentStopList.FILENAME.Value = string.Format("S{0}{1}{2}{3}", currentStopList.SMOCOD.Value, currentStopList.PRZCOD.Value, value, sequence);
            //Кол-во записей Утраченное СП с отсутствующей обратной связью загруженной в СЗЛ в задании .
            currentStopList.NRECORDS.Value = 0;

            // Uses the same SMOCOD key as the lookup above, so every SMO code gets exactly one
            // list per batch.
            stopLists.Add(policyTask.InsuredPolicy.SMO.SMOCOD.Value, currentStopList);
          }

          //Добавление состояния.
          if (currentStopList == null)
          {
            policyTask.StopList = currentStopList.GetTheSame<STOP_LIST>();
          }
          else
          {
            // Links the task to the stop list of its SMO.
            policyTask.StopList = currentStopList;
          }
          //Дата обработки задачи.
          policyTask.DateExecute.Value = currentDate;
          //Код причины остановки действия СП.
          if (policyTask.R001ChangeReason.Kod.Value == "П022")
          {
            //2.4.	Первичная обработка.
            policyTask.StopListReason.Value = "2.4";
          }
          else if (policyTask.R001ChangeReason.Kod.Value == "П021")
          {
            //2.2.	Обработка данных по ЛЛ
            policyTask.StopListReason.Value = "2.2";
          }

          // The save is only queued here, and nothing is written until stopListProcess.Run.
          stopListProcess.Add(SaveProcess.Create(policyTask));
        }

        // If the query returned no tasks, the process runs with nothing queued.
        stopListProcess.Run();
      }
    }

    #region Выбираемые атрибуты

    /// <summary>
    /// Атрибуты по умолчанию
    /// </summary>
    /// <returns></returns>
    private
    PathsCollection GetReturnAtributes()
    {
      PathsCollection paths = new PathsCollection();

      paths.Add(POLICY_TASK.sipInsuredPolicy); /*Страховой полис*/

      paths.Add(POLICY_TASK.sipR001ChangeReason); /*Причина изменения состояния*/

      paths.Add(POLICY_TASK.sichStatus); /*Признак состояния задачи*/
      paths.Add(POLICY_TASK.sichTaskType); /*Признак типа задания*/
      paths.Add(POLICY_TASK.siaDateExecute); /*Дата выполнения задания*/
      paths.Add(POLICY_TASK.siaDateCreate); /*Дата загрузки*/

      return paths;
    }

    /// <summary>
    /// Атрибуты, необходимые на этапе обработки
    /// </summary>
    /// <param name="pc"></param>
    /// <returns></returns>
    private
    PathsCollection ExtendReturnAtributes(PathsCollection pc)
    {
      // Each Path walks from the task through the insured policy to the related reference entity's
      // code column.
      pc.Add(new Path(POLICY_TASK.sipInsuredPolicy, INSURED_POLICY.sipIssuingPoint, F013_ISSUING_POINT.siaCODPVP)); /*F_013 Код пункта выдачи полиса*/
      pc.Add(new Path(POLICY_TASK.sipInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD)); /*F_002 Код ТФОМС или страховой компании*/

      return pc;
    }

    #endregion

    #region Методы

    private
    string GetOutputpath()
    {
      string queuePath = null;
      // Looks for the queue whose entity type id equals the index of the IES.POLICY_PACK object
      // description.
      Query queueQuery = new Query("IES.INTEGRATION_QUEUE");
      queueQuery.ReturnAttributes.Add(ZENDATRA.Entities.INTEGRATION_QUEUE.siaOutput);
      Criteria queueCriteria = new Criteria();
      queueCriteria.Add(
          new Criterion(
          new Path(
            IXRARIX.Entities.INTEGRATION_QUEUE.sipEntityType,
            ENTITIES.siaEntityID),
            new ConstOperand(GEst.Common.BaseObject.GetObjectDescription("IES.POLICY_PACK").Index)));

      queueQuery.Condition = queueCriteria;
      // Only the first match is fetched.
      queueQuery.Top = 1;

      QueryResult queueQueryResult = queueQuery.Run();

      // If no queue matches, queuePath stays null and null is returned.
      if (queueQueryResult.Count == 1)
      {
        IXRARIX.Entities.INTEGRATION_QUEUE queue = (IXRARIX.Entities.INTEGRATION_QUEUE)queueQueryResult[0];
        queuePath = queue.Output.Value;
      }

      return queuePath;
    }

    #endregion
  }
}
