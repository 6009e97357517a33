/*
 * Handles named background processes in two classes. The first unloads invoice records ("schet")
 * in one of three ways, picked by procedure name: it sends one invoice's zipped XML to a gateway,
 * builds a filename-to-bytes map of zipped invoice XML for a filtered period, or builds
 * per-organization act packages for a period. The second answers server configuration queries and
 * calls a numbering stored procedure inside a transaction. Each process entry point checks the
 * procedure name first and ignores names it does not handle. Progress is reported through
 * ProcessService notifications, and results are handed back through outputProcess.SetSuccess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Entities = IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Expressions;
using RaldaVia.Exchange;
using IES.Exchange;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using FOMS_commons;
using Path = GEst.Expression.Path;

namespace SchetUnloadHandlers
{
    /// <summary>
    /// Each descriptor's procedure name matches one of the branches in ExecuteSchetUnload, so a
    /// descriptor added here without a branch there would do nothing.
    /// </summary>
    internal class SchetUnloadProcessHandler : CutProcessBase
    {
        public override List<ProcessDescriptor> GetProcessDefinitions() => [
            new ProcessDescriptor("SchetUnloadToDataBus", "IES.OMS_SCHET"),
            new ProcessDescriptor("UnloadSchetProcess"),
            new ProcessDescriptor("UnloadActsProcess")];

        static Logger logger = new Logger("IES", "SchetUnloadToDataBusProcessHandler");

        public override void ExecuteSchetUnload(RaldaVia.Common.Process process,
                                  RaldaVia.Common.ProcessOutput outputProcess)
        {
            // The pattern match both checks the object type and binds it, so a process with a
            // different object type falls through to the name checks below.
            if (SystemParameters.ProcedureName(process) == "SchetUnloadToDataBus" &&
                SystemParameters.ObjectID(process) is IXRARIX.Entities.OMS_SCHET dataBusSchet)
            {
                // The file name and the FILENAME field are loaded and refreshed before
                // fsiaFILENAME is read to build the package name.
                dataBusSchet.Load(new LoadPlan(new Path(Entities.SCHET.silSchetFile,
                    RaldaVia.Entities.FILE.siaName)));
                dataBusSchet.Session.Refresh(Entities.OMS_SCHET.siaFILENAME);
                dataBusSchet.foundLoaderRegistry();

                var package = new UnloadingToDataBusFactory.TypePackage();
                package.Name = "SMOUnload";
                package.File = new RaldaVia.Common.FOMS_xml.Files.File();
                package.File.Name = $"{dataBusSchet.fsiaFILENAME()}.zip";
                string storedprocedure = SqlNames.Resolve(SqlSchemas.Default, "sp_GetSchetOmsXml");
                // The same stored procedure is used by the bulk branch, but here the last argument
                // is false and there it is true.
                var filedata = dataBusSchet.GetUartMessage(storedprocedure, package.File.Name, false);
                // Packs the returned message files into package.File, so the package is sent with
                // its zip content already filled in.
                archiveMessageFiles(package.File, filedata);

                var factory = new UnloadingToDataBusFactory();

                // The settings are looked up by the current user's organization code, so
                // COMPANY_CODE belongs to the caller's organization.
                var COMPANY_SETTINGS = ((IValueHolder<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder)
                    .GetValue(UserContext.Current.Organization.Code);
                // Errors are passed as ErrorTolerance.Skip, and this branch reports nothing
                // through outputProcess.
                factory.LoadToGateway(
                    COMPANY_SETTINGS.COMPANY_CODE
                    , GatewaySettings.Current.SenderCode
                    , package, "Schet", true, ErrorTolerance.Skip);
            }

            if (SystemParameters.ProcedureName(process) == "UnloadSchetProcess")
            {
                ProcessService.CreateNotification(process, 0, "Выгрузка счетов...");
                var parameters = (UnloadSchetSettings)SystemParameters.GetRuntimeParameter(process, "UnloadSchetSettingsParam");
                // An unload type of None ends the process with no notification after the first one
                // and no result set.
                if (parameters.UnloadType == UnloadType.None)
                {
                    return;
                }
                // Without an explicit invoice type, the type with id 693 is used, which is the
                // same id the acts branch filters on.
                if (parameters.UnloadSchetType is null)
                {
                    parameters.UnloadSchetType = new UnloadSchetType(693, "ОМС счёт");
                }
                var options = new Options();
                options.And(new Filter((IXRARIX.Entities.SCHET.sichSchetType),
                    new ValueExpression(parameters.UnloadSchetType.Id)));
                // The close date must fall in [DateBegin, DateEnd + 1 day). The upper bound is
                // exclusive, so when DateEnd is a midnight value the whole of that end day is
                // included.
                options.And(new Filter(new Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new ValueExpression(parameters.DateBegin), Criterion.GEQ));
                options.And(new Filter(new Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new ValueExpression(parameters.DateEnd.AddDays(1)), Criterion.LT));

                // An optional user search expression is parsed into options, bound to its
                // parameters and ANDed onto the type and date filters.
                if (!string.IsNullOrWhiteSpace(parameters.SearchExpression))
                {
                    var expr = parameters.SearchExpression.ConvertToOptions();
                    expr.BindParameters(parameters.Parameters);
                    options.And(expr);
                }

                // The queried entity is chosen by the type id, so a non-default UnloadSchetType
                // changes which table is read.
                var struc = new EntityQuery(EntityTypes.GetById(parameters.UnloadSchetType.Id).Name, options);
                var fieldsSelect = new LoadPlan();
                // Grouping by CODE_MO and by PLAT is turned on separately by flags in the
                // settings.
                if (parameters.SipCODE_MO)
                {
                    struc.GroupField(new Path(new EntityExpression("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO));
                }

                if (parameters.SipPLAT)
                {
                    struc.GroupField(new Path(new EntityExpression("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipPLAT));
                }
                fieldsSelect.AddFields(parameters.GetSelectFields(null));
                // FILENAME is always added to the selected fields because the loop builds every
                // zip name from it.
                fieldsSelect.And(new Path(IXRARIX.Entities.OMS_SCHET.siaFILENAME));
                struc.And(fieldsSelect);
                var schetList = struc.Select();
                var resultFiles = new Dictionary<string, byte[]>();
                var num = 0;
                foreach (IXRARIX.Entities.OMS_SCHET schet in schetList)
                {
                    num++;
                    // Integer percentage reached after this invoice. With 4 invoices, the third
                    // gives 3*100/4 = 75 and the last gives 100.
                    int lastPercentage = (num * 100) / schetList.Count;
                    ProcessService.CreateNotification(process, lastPercentage, string.Format($"Выгрузка счетов... {schet.fsiaFILENAME()}"));
                    var xmlData = new RaldaVia.Common.FOMS_xml.Files.File();
                    xmlData.Name = $"{schet.fsiaFILENAME()}.zip";
                    string storedprocedure = SqlNames.Resolve(SqlSchemas.Default, "sp_GetSchetOmsXml");
                    var files = schet.GetUartMessage(storedprocedure, xmlData.Name, true);
                    // The zip is renamed after the first returned file, replacing the
                    // FILENAME-based name set just above.
                    xmlData.Name = $"{System.IO.Path.GetFileNameWithoutExtension(files[0].Name)}.zip";
                    archiveMessageFiles(xmlData, files);

                    // One zip may be stored under several names, and every name gets the same
                    // serialized bytes.
                    foreach (var zipName in parameters.calcCorrectsZipName(schet, xmlData.Name))
                    {
                        var t = zipName;
                        // A name that is already used gets a GUID suffix, e.g. "a.zip" becomes "a
                        // - <guid>.zip", so Dictionary.Add does not throw on duplicates.
                        if (resultFiles.ContainsKey(t))
                        {
                            t = $"{System.IO.Path.GetFileNameWithoutExtension(t)} - {Guid.NewGuid()}{System.IO.Path.GetExtension(t)}";
                        }
                        resultFiles.Add(t, Serializer(xmlData));
                    }
                }
                ProcessService.CreateNotification(process, 100, "Процесс завершен!");
                // The result is the dictionary of zip names to serialized file bytes.
                outputProcess.SetSuccess(process, resultFiles);
                return;
            }

            if (SystemParameters.ProcedureName(process) == "UnloadActsProcess")
            {
                // Unlike the single-invoice branch, this takes the first settings entry from the
                // holder instead of looking it up by organization code.
                var COMPANY_SETTINGS = ((IValueHolder<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).GetValues()[0];
                ProcessService.CreateNotification(process, 0, "Выгрузка актов...");
                // The runtime parameters are cast directly to DateTime, so a missing or
                // differently typed value throws here.
                var beginDate = (DateTime)SystemParameters.GetRuntimeParameter(process, "DateBegin");
                var endDate = (DateTime)SystemParameters.GetRuntimeParameter(process, "DateEnd");

                var union = new EntityQuery("IES.OMS_SCHET");
                var options = new Options();
                // Only invoices of type 693 are read. The start bound is truncated to its date,
                // and the end is exclusive at endDate + 1 day.
                options.And(new Filter((IXRARIX.Entities.SCHET.sichSchetType), new ValueExpression(693)));
                options.And(new Filter(new Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new ValueExpression(beginDate.Date), Criterion.GEQ));
                options.And(new Filter(new Path(IXRARIX.Entities.SCHET.silReestrCloseInfo, IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new ValueExpression(endDate.AddDays(1)), Criterion.LT));
                union.SelectCondition = options;
                var fieldsSelect = new LoadPlan();

                // MCODE is loaded through CODE_MO because it goes into the notification text and
                // the protocol name.
                fieldsSelect.And(new Path(IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.siaMCOD));
                fieldsSelect.And(new Path(IXRARIX.Entities.OMS_SCHET.siaFILENAME));
                fieldsSelect.And(new Path(IXRARIX.Entities.SCHET.siaNSCHET));
                union.And(fieldsSelect);
                union.GroupField(IXRARIX.Entities.OMS_SCHET.sipCODE_MO);
                var schetList = union.Select();

                // Keys are protocol zip names and values are serialized packages. Hashtable.Add
                // throws on a duplicate key, and the counter in each name keeps the names
                // distinct.
                var hashFiles = new Hashtable();
                int num = 0;
                foreach (IXRARIX.Entities.OMS_SCHET schet in schetList)
                {
                    // The percentage is computed before num is incremented, and num only grows for
                    // invoices that have an organization, so the reported value lags and can stay
                    // below 100 inside the loop.
                    int lastPercentage = (num * 100) / schetList.Count;
                    // Invoices without a linked organization are skipped, with no notification and
                    // no package.
                    if (schet.InMO() != null)
                    {
                        ProcessService.CreateNotification(process, lastPercentage, string.Format("Выгрузка акта в МО {0} для счета № {1}", schet.InMO().InMCODE(), schet.siaNSCHET()));
                        var exchangeName = string.Empty;
                        // The first letter of FILENAME picks a suffix for the protocol name: 'T',
                        // 'D' or 'C' each get their own label, and any other letter or an empty
                        // name gets none.
                        if (!string.IsNullOrWhiteSpace(schet.fsiaFILENAME()) && schet.fsiaFILENAME().FirstOrDefault() == 'T')
                        {
                            exchangeName = " ВМП";
                        }
                        else if (!string.IsNullOrWhiteSpace(schet.fsiaFILENAME()) && schet.fsiaFILENAME().FirstOrDefault() == 'D')
                        {
                            exchangeName = " Диспансеризация";
                        }
                        else if (!string.IsNullOrWhiteSpace(schet.fsiaFILENAME()) && schet.fsiaFILENAME().FirstOrDefault() == 'C')
                        {
                            exchangeName = " ЗНО";
                        }
                        // For example, MCODE "123", invoice number "45", counter 0 and a filename
                        // starting with 'D' give "123-№45-0 Протокол Диспансеризация".
                        string protocolName = string.Format("{0}-№{1}-{2} Протокол{3}", schet.InMO().InMCODE(), schet.siaNSCHET(), num, exchangeName);
                        var package = new UnloadingToDataBusFactory.TypePackage();
                        package.Name = "SMOUnload";
                        package.File = new RaldaVia.Common.FOMS_xml.Files.File();
                        package.File.Name = $"{protocolName}.zip";
                        // calculateAct returns file name to content pairs, and this branch expects
                        // exactly one.
                        var dataForXmlFiles = calculateAct(schet, COMPANY_SETTINGS.f003OgrnSector(), null);
                        // More than one act file throws, which ends the whole process without
                        // setting a result.
                        if (dataForXmlFiles.Count > 1)
                        {
                            throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }
                        package.File.Files.Add(new XmlFile($"A{schet.fsiaFILENAME()}.zip", dataForXmlFiles.First().Value));
                        package.File.Files.Add(new XmlFile($"{System.IO.Path.GetFileNameWithoutExtension(dataForXmlFiles.First().Key)}.xls", schet.GetVirtualFile("SCHET_ACT_MEK")));
                        package.File.Files.Add(new XmlFile("PersSchet.xls", schet.GetVirtualFile("SchetReeMain")));
                        hashFiles.Add(package.File.Name, Serializer(package.File));
                        // The counter is incremented only after a package is added, so it counts
                        // packages actually built.
                        num++;
                    }
                }
                ProcessService.CreateNotification(process, 100, "Процесс завершен!");
                outputProcess.SetSuccess(process, hashFiles);
                return;
            }
        }
    }
}

namespace ServerConfigurationHandlers
{
    internal class ServerConfigurationHandler : CutProcessBase
    {
        /// <summary>
        /// Two procedure names are declared, and each entry point below checks for the name it
        /// handles.
        /// </summary>
        public override List<ProcessDescriptor> GetProcessDefinitions() => [new ProcessDescriptor("ServerConfigurationProcess"), new ProcessDescriptor("GenerateNumberProcess")];
        static Logger logger = new Logger("IES", "ServerConfigurationHandler");


        public override void ExecuteProcess(RaldaVia.Common.Process process,
                                    RaldaVia.Common.ProcessOutput outputProcess)
        {
            // For the numbering procedure this entry point only marks the process as synchronous.
            // The numbering work happens in ExecuteGenerateNumber.
            if (SystemParameters.ProcedureName(process) == "GenerateNumberProcess")
            {
                process.MakeSynchronously(true);
                return;
            }


            if (SystemParameters.ProcedureName(process) != "ServerConfigurationProcess")
            {
                return;
            }



            // Any non-string object id becomes null through the as cast and is still passed to
            // Configure.
            var parameter = SystemParameters.ObjectID(process) as string;
            var result = Server.Current.Configure(parameter);

            // The "GetDateTime" and "GetPlanSectionPeriodType" keys return their own values
            // instead of the Configure result.
            if (parameter == "GetDateTime")
            {
                outputProcess.SetSuccess(process, DateTime.Now);
                return;
            }

            if (parameter == "GetPlanSectionPeriodType")
            {
                outputProcess.SetSuccess(process, SettingsStorage.GetValue(SettingKeys.PlanSectionPeriodType));
                return;
            }
            // Any other key returns whatever Configure produced for it.
            outputProcess.SetSuccess(process, result);
        }

        public override void ExecuteGenerateNumber(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput outputProcess)
        {
            if (SystemParameters.ProcedureName(process) == "GenerateNumberProcess")
            {
                int entityID = ((int)SystemParameters.GetRuntimeParameter(process, "EntityID"));
                string numberName = (string)SystemParameters.GetRuntimeParameter(process, "NumberName");
                // Count is optional. It is left as object so that null can be detected before
                // casting.
                var count = SystemParameters.GetRuntimeParameter(process, "Count");

                CancellationToken cancellation = default;
                // The command is bound to this transaction's connection, and the cancellation
                // token is passed by reference and then used by Execute.
                IDbTransaction transaction = GetCleanTransaction(ref cancellation);
                using (IDbCommand command = DbProvider.Current.CreateCommand())
                {
                    command.Connection = transaction.Connection;

                    command.Transaction = transaction;

                    command.CommandText = "sp_GenerateNumber";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.Add(
                        DbProvider.Current.GetSqlParameter("EntityID", entityID));
                    command.Parameters.Add(
                        DbProvider.Current.GetSqlParameter("NumberName", numberName));
                    // The count parameter is added only when supplied, so the procedure otherwise
                    // uses its own default.
                    if (count != null)
                    {
                        command.Parameters.Add(
                            DbProvider.Current.GetSqlParameter("count", (int)count));
                    }
                    // The procedure's integer return value is read through a ReturnValue parameter
                    // rather than a result set.
                    var resultParameter = DbProvider.Current.GetSqlParameter("Result", null);
                    resultParameter.Direction = ParameterDirection.ReturnValue;
                    command.Parameters.Add(resultParameter);
                    int result = ((int)command.Execute(ExecuteMode.ReturnValue, cancellation, null));
                    // A return value of -1 is reported as an error on the process.
                    if (result == -1)
                    {
                        process.SetError("Произошла ошибка при выполнении запроса sp_GenerateNumber");
                    }
                    outputProcess.SetSuccess(process, result);
                }
            }
        }
    }
}
