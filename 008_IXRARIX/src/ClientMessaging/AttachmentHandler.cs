/*
 * Runs server-side processes for population attachment data, choosing the work by the name of the
 * incoming process in one switch. The CSV branches stage a file, writing it to a temporary file
 * when only bytes are given, register it for import into a dbo table and chain a stored procedure
 * that works on that table. Two branches query insured policies with one selected policy per
 * person, group people by medical organization or doctor code, and send them in packs to remote
 * servers or a message queue. They then mark the sent attachments and save them through a chain of
 * save processes. Other branches load attachment parameters as JSON or as XML through a stored
 * procedure, or hand off to a file export helper, and most branches report progress in percent and
 * write a result to the output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RaldaVia.Common;

namespace ClientMessaging
{
    /// <summary>Локальное отправление данных по прикреплению населения в ТФОМС</summary>
    internal sealed partial class AttachmentHandler : IXRARIX.Server.Processors.Services.ProcessService
    {
        /// <summary>
        /// Entry point, called with the process to run and the output to fill. All branch state is
        /// local, so nothing carries over between calls. Each branch either does its work directly
        /// or configures currProcess (sources, chained processes, background mode) for the platform
        /// to run once this method returns.
        /// </summary>
        public override void ExecuteProcess(Process currProcess, ProcessOutput output)
        {
            // The name selects the branch. A name that matches no case leaves both the process and
            // the output untouched.
            string processName = AppServices.ProcessNames.GetName(currProcess);
            switch (processName)
            {
                // Imports a CSV reply file into ErrorsAttachmentTable and chains
                // sp_CheckErrorsAttachment after it on the same process.
                case "LoadRespCsAttachmentsFilesProcess":
                {
                    // The file comes either as a path in CSVFilePath or as raw bytes in
                    // CSVFileContent. A path takes precedence, and the bytes are then never read.
                    string filePath = (string)AppServices.ProcessLookup.GetValue(currProcess, "CSVFilePath");
                    if (filePath == null)
                    {
                        // Progress starts at 20 here, and the step at 30 is reported once the
                        // import is configured.
                        AppServices.Progress.Report(currProcess, 20, "Копируем файл. Это может занять несколько минут. Пожалуйста, подождите...");
                        byte[] bytes = (byte[])AppServices.ProcessLookup.GetValue(currProcess, "CSVFileContent");
                        // Without a path the bytes are copied to a fresh temporary file, because
                        // the CSV source below takes file names rather than content.
                        filePath = AppServices.TempFiles.GetName();
                        AppServices.FileWriter.WriteAllBytes(filePath, bytes);
                    }

                    // The table name is fixed here, unlike LoadAttachmentsFilesProcess, which
                    // reads it from the process values.
                    string tableName = "ErrorsAttachmentTable";
                    var tableParameterSource = new CsvSourceProcess();
                    // Both table flags are set before the source is registered.
                    // LoadAttachmentsFilesProcess repeats the same settings, so a change to one
                    // branch may need the same change in the other.
                    tableParameterSource.ClearTable = true;
                    tableParameterSource.Files = new List<FileSourceEntry> { new FileSourceEntry(filePath, tableName) };
                    tableParameterSource.CreateTable = true;
                    tableParameterSource.Schema = "dbo";
                    AppServices.ImportOptions.SetColumnMode(tableParameterSource, 6);
                    // Code page 1251 is the Windows Cyrillic encoding, so the file bytes are
                    // decoded as that and not as UTF-8. A file saved in another encoding would
                    // import with altered text.
                    AppServices.ImportEncoding.Set(tableParameterSource, AppServices.Encodings.GetByCodePage(1251));
                    // Fields are split on semicolons. This branch sets the delimiter explicitly,
                    // while LoadAttachmentsFilesProcess leaves it at the source's default.
                    tableParameterSource.Delimiters = new char[] { ';' };
                    // The source is attached to currProcess and the process is switched to
                    // background mode, so the import itself runs after this method returns, not
                    // inside it.
                    AppServices.ProcessSources.Add(currProcess, tableParameterSource);
                    AppServices.ProcessModes.SetBackground(currProcess, true);
                    // The check procedure is given no parameters, so nothing in this code passes
                    // it the table name. Renaming the table above therefore touches the procedure
                    // as well.
                    AppServices.ProcessChain.Append(currProcess, AppServices.ProcedureProcesses.Create("sp_CheckErrorsAttachment", null));
                    AppServices.Progress.Report(currProcess, 30, "Загружаем ответы ЦС. Это может занять несколько минут. Пожалуйста, подождите...");
                    break;
                }

                // Sends changed insured people to the active remote servers in round-robin
                // sections, with one person per medical organization per section, and marks the
                // attachments that a server reports as processed.
                case "ProcessSendMisInsureds":
                {
                    AppServices.Progress.Report(currProcess, 5, "Экспорт данных в РМИС ...");
                    // The busy flag is set before the try and cleared in its finally, so it is
                    // reset even when loading or sending throws.
                    AppServices.BusyState.Set(true);
                    bool isSuccessful = false;
                    try
                    {
                        // Loads the active remote servers ordered by Priority, with each server's
                        // code and its organization's doctor code. The list handed to every send
                        // below keeps this order.
                        var listServersParam = new EntityQuery("IES.REMOTE_SERVERS", new FilterClause(RemoteServer.IsActive, new ConstantValue(true)));
                        AppServices.QueryOrdering.AddOrder(listServersParam, new MessageList(RemoteServer.Priority));
                        AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(listServersParam), RemoteServer.Code);
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(listServersParam), new ConditionGroup(new Condition[] { RemoteServer.Organization, ServerOrganization.Doctor, DoctorRef.Code }));
                        // The loaded rows are copied into a plain list, because the send helper
                        // takes a List of RemoteServer and the count test needs the total.
                        ExecutionPlan listServersSentData = AppServices.DataAccess.Load(listServersParam);
                        var listServersList = new List<RemoteServer>();
                        foreach (RemoteServer remoteServer in listServersSentData)
                            listServersList.Add(remoteServer);
                        // With no active server nothing is queried or sent and only a result
                        // message is set. isSuccessful still becomes true in that case.
                        if (listServersList.Count > 0)
                        {
                            // Everything inside this block depends on at least one server. The
                            // address lookup and the policy query are both built and loaded here.
                            AppServices.Progress.Report(currProcess, 10, "Выполнение запроса к базе данных. Это может занять несколько минут. Пожалуйста, подождите...");
                            var insuredQueryParam = new ParameterCollection();
                            // This filter on the service area requires an address with no archive
                            // date, a section with code 1, an open section and a section type of 1
                            // or 2.
                            AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Address, StateAddress.ArchiveDate }), new ConstantValue((ConstantValue)null), true));
                            AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.Code }), new ConstantValue(1)));
                            // The two DateEnd tests form their own Or group, nested into
                            // insuredQueryParam. A section therefore counts as open when it has no
                            // end date or when it ends after today.
                            var currentDateQueryParam = new ParameterCollection(GroupOperator.Or);
                            AppServices.ParameterBuilder.Add(currentDateQueryParam, new FilterClause(new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.DateEnd }), new ConstantValue((ConstantValue)null)));
                            // Only the date part of the clock is used, so a section whose DateEnd
                            // is today's date at midnight fails the Greater test. One ending
                            // tomorrow passes.
                            DateTime curretnDateParam = AppServices.Clock.Now();
                            AppServices.ParameterBuilder.Add(currentDateQueryParam, new FilterClause(new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.DateEnd }), new ConstantValue(curretnDateParam.Date), FilterOperator.Greater));
                            AppServices.ParameterBuilder.Add(insuredQueryParam, currentDateQueryParam);
                            AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.SectionType }), new ConstantValue(new int[] { 1, 2 }), FilterOperator.In));
                            // These rows form the address-to-area lookup that
                            // MedicalOrganizationSearch.Find receives for every policy below. The
                            // fields and paths listed are what gets loaded with each row.
                            var statesAddressHouseTable = new EntityQuery("IES.STATE_ADDRESS_HOUSE", insuredQueryParam);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), StateAddressHouse.HospitalCode);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), StateAddressHouse.StateAddressCode);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), StateAddressHouse.StateHouseCode);
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Address, StateAddress.ArchiveDate }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.Code }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.SectionType }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.DateEnd }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Section, MedicalSection.Name }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Address, StateAddress.Name }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(statesAddressHouseTable), new ConditionGroup(new Condition[] { StateAddressHouse.Area, ServiceArea.Address, StateAddress.Street, StateStreet.Name }));
                            // This lookup is loaded once and reused for every policy. Changes to
                            // its filter affect which organization each person is matched to.
                            ExecutionPlan statesAddressHouses = AppServices.DataAccess.Load(statesAddressHouseTable);
                            // An empty result only sets the result message. Execution is not
                            // stopped, so the policy query below still runs.
                            if (AppServices.PlanInfo.Count(statesAddressHouses) == 0)
                                AppServices.ProcessResult.SetMessage(currProcess, "");

                            // Builds the policy filter: one selected policy per person, the person
                            // not deleted, and an optional window on the person's update date.
                            var queryParamPeople = new ParameterCollection();
                            var tableInsuredPolicy = new SubQuery();
                            // The subquery returns at most one policy Id, the first under two sort
                            // keys. The first key is an expression over DateEnd and the far-future
                            // constant date, and the second is the policy type's SortOrder.
                            tableInsuredPolicy.RowLimit = 1;
                            AppServices.QueryTables.SetTable(tableInsuredPolicy, "IES.INSURED_POLICY");
                            tableInsuredPolicy.SelectField = new ConditionGroup(InsuredPolicy.Id);
                            var joinParamTable = new ExpertiseCommand();
                            AppServices.CommandArgs.Add(joinParamTable, new ConditionGroup(InsuredPolicy.DateEnd));
                            AppServices.CommandArgs.Add(joinParamTable, new ConstantValue(new DateTime(9999, 1, 1)));
                            AppServices.SortBuilder.AddSort(tableInsuredPolicy, new CommandExpression(joinParamTable), true);
                            AppServices.SortBuilder.AddSort(tableInsuredPolicy, new ConditionGroup(new Condition[] { InsuredPolicy.PolicyType, PolicyTypeDic.SortOrder }), true);
                            var outerPersonRef = new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Id });
                            // outerPersonRef gets scope level 1, and the subquery compares its own
                            // person Id with it. This ties each evaluation to the person of the
                            // outer row. The outer filter then keeps a policy only when its Id
                            // equals that single returned Id.
                            AppServices.ConditionScopes.SetLevel(outerPersonRef, 1);
                            tableInsuredPolicy.Where = new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Id }), outerPersonRef);
                            AppServices.ParameterBuilder.Add(queryParamPeople, new FilterClause(new ConditionGroup(InsuredPolicy.Id), tableInsuredPolicy));
                            AppServices.ParameterBuilder.Add(queryParamPeople, new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.IsDeleted }), new ConstantValue(false)));
                            // When the arguments are a Dictionary, both DateBegin and DateEnd must
                            // be present and hold boxed DateTime values. A missing key or another
                            // type throws, and the catch below turns that into an error message.
                            // Any other argument type, or none, leaves the date window off.
                            var parametersCollection = AppServices.ProcessArguments.Get(currProcess) as Dictionary<string, object>;
                            if (parametersCollection != null)
                            {
                                // Both bounds are inclusive (GreaterOrEqual and LessOrEqual), and
                                // they apply to the person's UpdateDate, not to the policy's own
                                // dates.
                                AppServices.ParameterBuilder.Add(queryParamPeople, new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.UpdateDate }), new ConstantValue((DateTime)parametersCollection["DateBegin"]), FilterOperator.GreaterOrEqual));
                                AppServices.ParameterBuilder.Add(queryParamPeople, new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.UpdateDate }), new ConstantValue((DateTime)parametersCollection["DateEnd"]), FilterOperator.LessOrEqual));
                            }

                            // Orders policies by CreateDate and loads the policy, the person's
                            // name, the insurer, the policy type, the organization and both
                            // addresses. PackBuilder.AddPerson needs these fields later.
                            var insuredPolicyTable = new EntityQuery("IES.INSURED_POLICY");
                            insuredPolicyTable.Where = queryParamPeople;
                            AppServices.QueryOrdering.AddOrder(insuredPolicyTable, new MessageList(InsuredPolicy.CreateDate));
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.Series);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.Number);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.Enp);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.DateBegin);
                            AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.DateEnd);
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Parent, CompareOperator.Id }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Surname }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.FirstName }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Patronymic }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.ShortName }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.Okato }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.Region, InsuranceRegion.Code }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.SmoCode }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.PolicyType, PolicyTypeDic.Code }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.PolicyType, PolicyTypeDic.Name }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.MedicalOrganization, MedicalOrganization.Code }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(InsuredPolicy.Note));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.House }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.Building }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.Flat }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.FullText }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.PostIndex }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.Okato }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateAddress, StateAddress.ArchiveDate }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateAddress, StateAddress.Postcode }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateAddress, StateAddress.Street, StateStreet.Code }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateAddress, StateAddress.Street, StateStreet.TypeName }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.House }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.Flat }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.Building }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.FullText }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.PostIndex }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.Okato }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateAddress, StateAddress.ArchiveDate }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateAddress, StateAddress.Postcode }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateAddress, StateAddress.Street, StateStreet.Code }));
                            AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateAddress, StateAddress.Street, StateStreet.TypeName }));
                            // The loaded policies serve three purposes: the organization search
                            // reads them, the pack builder reads them, and the first row's context
                            // is used to look up policies named in server replies.
                            ExecutionPlan noAttachmentData = AppServices.DataAccess.Load(insuredPolicyTable);
                            // When no policies match, the else branch below only sets the result
                            // message.
                            if (AppServices.PlanInfo.Count(noAttachmentData) > 0)
                            {
                                int currentPercent = 0;
                                // maxPercent is the pack count shown to the user and the divisor
                                // of the progress step. The integer division by 50 happens before
                                // rounding, so 120 policies give 2 and 30 give 0. A result of 0 is
                                // raised to 1 below, which keeps the later division from being by
                                // zero.
                                int maxPercent = AppServices.Numbers.ToInt32(AppServices.Rounding.Round(AppServices.Decimals.FromInt32(AppServices.PlanInfo.Count(noAttachmentData) / 50), 0, MidpointRounding.AwayFromZero));
                                if (maxPercent < 1)
                                    maxPercent = 1;
                                // The message shows the total policy count and maxPercent, which
                                // is an estimate and not the number of rounds the send loop will
                                // make.
                                AppServices.Progress.Report(currProcess, 60, AppServices.FormatTwo.Apply("Формирование данных на отправку... (всего {0} записей в {1} пакетах)", AppServices.PlanInfo.Count(noAttachmentData), maxPercent));
                                // Maps an organization code string to the people queued for it.
                                // Each list is filled in this loop and emptied by the send loop.
                                var noAttachmentPeoples = new Dictionary<string, List<DataItem>>();
                                foreach (InsuredPolicy noAttachmentRecord in noAttachmentData)
                                {
                                    // The registration address is tried first. The residence
                                    // address is tried only when the registration address finds no
                                    // organization.
                                    DoctorRef smoData = AppServices.MedicalOrganizationSearch.Find(this, statesAddressHouses, AppServices.PolicyAddresses.GetRegistration(noAttachmentRecord));
                                    if (smoData == null)
                                        smoData = AppServices.MedicalOrganizationSearch.Find(this, statesAddressHouses, AppServices.PolicyAddresses.GetResidence(noAttachmentRecord));
                                    // Policies that find an organization for neither address are
                                    // logged by policy Id and left out of every section.
                                    if (smoData != null)
                                    {
                                        List<DataItem> noAttachmentPeople = null;
                                        // The code is read three times through the same chain of
                                        // helpers. All three reads must give the same key, so that
                                        // the list stored in the dictionary and the list passed to
                                        // AddPerson are the same object.
                                        if (!noAttachmentPeoples.TryGetValue(AppServices.StringValues.Get(AppServices.RefCodes.GetCode(smoData)), out noAttachmentPeople))
                                        {
                                            noAttachmentPeople = new List<DataItem>();
                                            noAttachmentPeoples.Add(AppServices.StringValues.Get(AppServices.RefCodes.GetCode(smoData)), noAttachmentPeople);
                                        }

                                        // AddPerson receives the policy, the organization code and
                                        // that organization's list, so the list it works on is the
                                        // one the send loop later drains.
                                        AppServices.PackBuilder.AddPerson(this, noAttachmentRecord, AppServices.StringValues.Get(AppServices.RefCodes.GetCode(smoData)), noAttachmentPeople);
                                    }
                                    else
                                        AppServices.Log.Write(AppServices.FormatOne.Apply("В выгрузке изменения состояния регистра МИС для полиса ЗЛ с идентификатором: {0} по адресу не найдена МО", AppServices.GuidValues.Get(AppServices.EntityIds.GetId(noAttachmentRecord))));
                                }

                                // Round-robin sending: each round moves the first remaining person
                                // of every organization into section, keyed by organization code,
                                // so a section holds at most one person per code. With
                                // organization A holding 3 people and B holding 1, the rounds send
                                // {A, B}, {A} and {A}. The fourth round finds section empty and
                                // stops, so the number of rounds equals the longest list.
                                Dictionary<string, DataItem> section = null;
                                while (true)
                                {
                                    // A new dictionary is built for every round, so a section that
                                    // has been sent is never changed afterwards.
                                    section = new Dictionary<string, DataItem>();
                                    foreach (KeyValuePair<string, List<DataItem>> currentPair in noAttachmentPeoples)
                                    {
                                        if (currentPair.Value.Count > 0)
                                        {
                                            // First() takes the head of the list. Remove deletes
                                            // the first element equal to it, which is that head.
                                            var peopleData = currentPair.Value.First();
                                            section.Add(currentPair.Key, peopleData);
                                            currentPair.Value.Remove(peopleData);
                                        }
                                    }

                                    // An empty section means every list is drained, and this test
                                    // is the only exit from the loop.
                                    if (section.Count == 0)
                                        break;

                                    // Each section goes to the whole ordered server list. One
                                    // ResponseHolder comes back per reply and is read below.
                                    List<ResponseHolder> peoples = AppServices.PackSending.Send(listServersList, section);
                                    Process peopleCallLogs = null;
                                    // Save processes are collected across all replies of this
                                    // round and run together after the loop.
                                    foreach (ResponseHolder responseHolder in peoples)
                                    {
                                        // Only non-null responses named PERSON_PACK_resp are read.
                                        // Any other response is skipped without logging.
                                        if (responseHolder.Response != null && AppServices.ResponseNames.Get(responseHolder.Response) == "PERSON_PACK_resp")
                                        {
                                            // Each item in PersonInfoList_resp reports one person
                                            // from the section.
                                            foreach (DataItem peopleRegisterIdentifier in AppServices.ResponseLists.Get(responseHolder.Response, "PersonInfoList_resp"))
                                            {
                                                // Only items flagged Processed = 1 mark the
                                                // attachment as sent. Other items leave it
                                                // unchanged.
                                                if (AppServices.ItemValues.GetInt(peopleRegisterIdentifier, "Processed") == 1)
                                                {
                                                    // The policy is looked up by the reply's InsuredID
                                                    // text, parsed as a Guid, in the context of the
                                                    // first loaded policy row.
                                                    var row = (InsuredPolicy)AppServices.EntityLookup.Find(AppServices.PlanRows.Get(noAttachmentData, 0).Context, "IES.INSURED_POLICY", AppServices.GuidParser.Parse(AppServices.ItemTexts.Get(peopleRegisterIdentifier, "InsuredID")));
                                                    // The sent flag is set on the attachment first, and
                                                    // then a save process is created for it. The first
                                                    // save becomes the head of the chain, and later
                                                    // saves are appended to it.
                                                    AppServices.BoolFields.Set(AppServices.AttachmentStates.GetIsSent(AppServices.PolicyAttachments.Get(row)), true);
                                                    if (peopleCallLogs == null)
                                                        peopleCallLogs = AppServices.SaveProcesses.Create(AppServices.PolicyAttachments.Get(row));
                                                    else
                                                        AppServices.ProcessChain.Append(peopleCallLogs, AppServices.SaveProcesses.Create(AppServices.PolicyAttachments.Get(row)));
                                                }
                                            }
                                        }
                                    }

                                    // The chain runs once per round, after all responses for that
                                    // section have been read. peopleCallLogs is declared inside
                                    // the loop, so each round starts a new chain.
                                    if (peopleCallLogs != null)
                                        AppServices.ProcessRunner.Run(peopleCallLogs);

                                    // Progress moves up from 60 by currentPercent * 35 /
                                    // maxPercent, divided as integers before rounding. With
                                    // maxPercent 2, round 1 gives 35 / 2 = 17 and reports 77. The
                                    // step counts rounds, not packs of 50.
                                    currentPercent++;
                                    AppServices.Progress.Report(currProcess, 60 + AppServices.Numbers.ToInt32(AppServices.Rounding.Round(AppServices.Decimals.FromInt32(currentPercent * 35 / maxPercent), 0, MidpointRounding.AwayFromZero)), AppServices.FormatThree.Apply("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", AppServices.PlanInfo.Count(noAttachmentData), maxPercent, currentPercent));
                                }
                            }
                            else
                                AppServices.ProcessResult.SetMessage(currProcess, "");
                        }
                        else
                            AppServices.ProcessResult.SetMessage(currProcess, "");

                        // This is also reached when nothing was sent. Only an exception leaves the
                        // flag false.
                        isSuccessful = true;
                    }
                    catch (Exception exc)
                    {
                        // Any exception while loading, building or sending ends the whole branch.
                        // Attachments saved in earlier rounds stay saved.
                        isSuccessful = false;
                        // The same error text is logged and returned as the result message.
                        var errMess = AppServices.FormatOne.Apply("В процессе выгрузки возникли следующие ошибки: {0}", AppServices.ErrorText.Get(exc));
                        AppServices.Log.Write(errMess);
                        AppServices.ProcessResult.SetMessage(currProcess, errMess);
                    }
                    finally
                    {
                        AppServices.BusyState.Set(false);
                    }

                    // The flag is written after the finally, so the output gets a result on both
                    // the success path and the failure path.
                    AppServices.ResponseWriter.Write(output, currProcess, isSuccessful);
                    break;
                }

                case "ProcessAttachmentProcessJson":
                {
                    // The process arguments must be AttachmentLoadParameters; the direct cast
                    // throws for any other type, and this branch has no catch. Loading is
                    // delegated, and its result is written to the output as returned.
                    AppServices.ResponseWriter.Write(output, currProcess, AppServices.JsonAttachments.Load(this, (AttachmentLoadParameters)AppServices.ProcessArguments.Get(currProcess)));
                    break;
                }

                // Stores the XML form of the parameters as an attachment file, passes it to a load
                // procedure chosen by data type, and records the procedure's log and message on
                // the same file.
                case "ProcessAttachmentProcessXml":
                {
                    // The same cast as in the JSON branch applies here; any other argument type
                    // throws before anything is saved.
                    var loadParameters = (AttachmentLoadParameters)AppServices.ProcessArguments.Get(currProcess);
                    // The serialized bytes are kept both as the file content and, decoded as
                    // UTF-8, as the Xml parameter.
                    byte[] xmlContent = AppServices.XmlAttachments.Serialize(loadParameters, false);
                    // The file entity is created here, and the rest of the branch fills it and
                    // saves it twice.
                    var attachmentFile = (AttachmentInfoFile)AppServices.EntityFactory.Create("IES.ATTACHMENT_INFO_FILE", true);
                    AppServices.ByteFields.Set(AppServices.AttachmentFiles.GetContent(attachmentFile), xmlContent);
                    // The file is dated with today's date and named after the parameters' file
                    // name with ".xml" appended.
                    AppServices.DateFields.Set(AppServices.AttachmentFileDates.Get(attachmentFile), AppServices.Clock.Today());
                    AppServices.TextFields.Set(AppServices.AttachmentFileNames.Get(attachmentFile), AppServices.Concat.Join(AppServices.StringValues.Get(AppServices.LoadParameters.GetFileName(loadParameters)), ".xml"));
                    // The file is saved before the procedure call so that its Id can be passed as
                    // AttachmentFileID. It is saved again in the finally with the result or the
                    // error.
                    AppServices.EntitySaver.Save(attachmentFile);
                    // Each entry in this dictionary becomes one parameter of the procedure call,
                    // named by its key.
                    var parameters = new Dictionary<string, object>();
                    parameters.Add("Xml", AppServices.EncodingText.GetString(AppServices.Utf8.Get(), xmlContent));
                    parameters.Add("AttachmentFileID", AppServices.AttachmentFileIds.Get(attachmentFile));
                    string procedureName = string.Empty;
                    string dataType = AppServices.StringValues.Get(AppServices.LoadParameters.GetDataType(loadParameters));
                    // Only ATTACH_DATA and AREA_DATA select a procedure, and the comparison is
                    // case-sensitive. Any other value keeps procedureName at string.Empty.
                    if (dataType == "ATTACH_DATA")
                        procedureName = "sp_LoadAttachData";
                    else if (dataType == "AREA_DATA")
                        procedureName = "sp_LoadAttachArea";

                    try
                    {
                        // The connection and the command come from the same provider. The command
                        // is bound to the transaction and the connection before it runs.
                        using (IDbConnection connection = AppServices.Connections.Create(AppServices.DbProvider.Get()))
                        {
                            AppServices.ConnectionOps.Open(connection);
                            using (IDbTransaction transaction = AppServices.Transactions.Begin(connection))
                            {
                                using (IDbCommand command = AppServices.Commands.Create(AppServices.DbProvider.Get()))
                                {
                                    AppServices.CommandTransactions.Set(command, transaction);
                                    AppServices.CommandTexts.Set(command, procedureName);
                                    AppServices.CommandConnections.Set(command, connection);
                                    AppServices.CommandTypes.Set(command, CommandType.StoredProcedure);
                                    // The timeout comes from settings, so a long load is limited
                                    // by that value rather than by the provider default.
                                    AppServices.CommandTimeouts.Set(command, AppServices.Settings.GetCommandTimeout());
                                    foreach (KeyValuePair<string, object> key in parameters)
                                        AppServices.ParameterLists.Add(AppServices.CommandParameters.Get(command), AppServices.ParameterFactory.Create(AppServices.DbProvider.Get(), key.Key, key.Value));
                                    // The reader is disposed before the transaction commits, so
                                    // all reads finish inside the transaction.
                                    using (IDataReader reader = AppServices.Readers.Execute(command))
                                    {
                                        // Only the first row is read: column 0 is the log and
                                        // column 1 the message. A DBNull in either column becomes
                                        // null through the as cast.
                                        if (AppServices.ReaderOps.Read(reader))
                                        {
                                            string resultLog = AppServices.ReaderValues.Get(reader, 0) as string;
                                            string resultMessage = AppServices.ReaderValues.Get(reader, 1) as string;
                                            // The procedure's log replaces the XML as the file
                                            // content, encoded as UTF-8. After that, the XML
                                            // remains only in the Xml parameter that was already
                                            // sent.
                                            AppServices.ByteFields.Set(AppServices.AttachmentFiles.GetContent(attachmentFile), AppServices.EncodingBytes.GetBytes(AppServices.Utf8.Get(), resultLog));
                                            AppServices.TextFields.Set(AppServices.AttachmentFileResults.GetMessage(attachmentFile), resultMessage);
                                            // The output gets the message only when a row comes
                                            // back. With no row, this branch writes nothing to the
                                            // output.
                                            AppServices.ResponseWriter.Write(output, currProcess, resultMessage);
                                        }
                                    }
                                }

                                // Commit runs after the reader and the command are disposed. An
                                // exception before this line leaves the transaction uncommitted
                                // when it is disposed.
                                AppServices.TransactionOps.Commit(transaction);
                            }

                            AppServices.ConnectionOps.Close(connection);
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures are not rethrown. The formatted exception is stored as the
                        // file's error and logged under this process name, and no output is
                        // written on this path.
                        AppServices.TextFields.Set(AppServices.AttachmentFileResults.GetError(attachmentFile), AppServices.VersionFormatter.Format(exc));
                        AppServices.Logger.Write(AppServices.VersionFormatter.Format(exc), "ProcessAttachmentProcessXml", RaldaVia.Common.Logging.LogLevel.Error);
                    }
                    finally
                    {
                        // Saving in the finally keeps the file whether the call succeeded or
                        // failed, so every call leaves a record of its content, message or error.
                        AppServices.EntitySaver.Save(attachmentFile);
                    }

                    break;
                }

                // Builds attachment records for people changed in the given window, groups them by
                // doctor code, and sends them in packs of up to 50 through a queue or the message
                // bus. It then marks the sent attachments, and a LOG_ROW_DATA_BUS entity records
                // the run.
                case "CreateMisAttachment":
                {
                    AppServices.Progress.Report(currProcess, 5, "Импорт данных по прикрепленному населению в РМИС ...");
                    AppServices.BusyState.Set(true);
                    // logRowData is declared outside the try so that the catch and the finally can
                    // write to it and save it.
                    LogRowDataBus logRowData = null;
                    bool isSuccessful = false;
                    try
                    {
                        // The log row starts with status 1 and IsError false. The catch adds the
                        // error text, and the finally saves it.
                        logRowData = (LogRowDataBus)AppServices.EntityFactory.Create("IES.LOG_ROW_DATA_BUS", true);
                        AppServices.TextFields.Set(AppServices.LogRows.GetProcessName(logRowData), "CreateMisAttachment");
                        AppServices.IntFields.Set(AppServices.LogRowStates.GetStatus(logRowData), 1);
                        AppServices.BoolFields.Set(AppServices.LogRowFlags.GetIsError(logRowData), false);
                        // The policy query reuses the pattern of ProcessSendMisInsureds: one
                        // selected policy per person, the person not deleted, and an optional
                        // inclusive window on UpdateDate.
                        AppServices.Progress.Report(currProcess, 10, "Выполнение запроса к базе данных. Это может занять несколько минут. Пожалуйста, подождите...");
                        var insuredQueryParam = new ParameterCollection();
                        var tableInsuredPolicy = new SubQuery();
                        tableInsuredPolicy.RowLimit = 1;
                        AppServices.QueryTables.SetTable(tableInsuredPolicy, "IES.INSURED_POLICY");
                        tableInsuredPolicy.SelectField = new ConditionGroup(InsuredPolicy.Id);
                        var joinParamTable = new ExpertiseCommand();
                        AppServices.CommandArgs.Add(joinParamTable, new ConditionGroup(InsuredPolicy.DateEnd));
                        AppServices.CommandArgs.Add(joinParamTable, new ConstantValue(new DateTime(9999, 1, 1)));
                        AppServices.SortBuilder.AddSort(tableInsuredPolicy, new CommandExpression(joinParamTable), true);
                        AppServices.SortBuilder.AddSort(tableInsuredPolicy, new ConditionGroup(new Condition[] { InsuredPolicy.PolicyType, PolicyTypeDic.SortOrder }), true);
                        var outerPersonRef = new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Id });
                        AppServices.ConditionScopes.SetLevel(outerPersonRef, 1);
                        tableInsuredPolicy.Where = new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Id }), outerPersonRef);
                        AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(InsuredPolicy.Id), tableInsuredPolicy));
                        AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.IsDeleted }), new ConstantValue(false)));
                        // As in the other branch, a Dictionary argument must hold both DateBegin
                        // and DateEnd as DateTime values, or the casts throw into the catch below.
                        var parametersCollection = AppServices.ProcessArguments.Get(currProcess) as Dictionary<string, object>;
                        if (parametersCollection != null)
                        {
                            AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.UpdateDate }), new ConstantValue((DateTime)parametersCollection["DateBegin"]), FilterOperator.GreaterOrEqual));
                            AppServices.ParameterBuilder.Add(insuredQueryParam, new FilterClause(new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.UpdateDate }), new ConstantValue((DateTime)parametersCollection["DateEnd"]), FilterOperator.LessOrEqual));
                        }

                        // Compared with the policy query of ProcessSendMisInsureds, this one adds
                        // birth date, sex, Snils and the person's doctor code. It reads the street
                        // through PersonAddress.StateStreet with its locality and district, and it
                        // does not load the policy's DateBegin.
                        var insuredPolicyTable = new EntityQuery("IES.INSURED_POLICY");
                        insuredPolicyTable.UsePlatformParametersCreator = true;
                        insuredPolicyTable.Where = insuredQueryParam;
                        AppServices.QueryOrdering.AddOrder(insuredPolicyTable, new MessageList(InsuredPolicy.CreateDate));
                        AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.Series);
                        AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.Number);
                        AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.Enp);
                        AppServices.FieldLists.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), InsuredPolicy.DateEnd);
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Parent, CompareOperator.Id }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Surname }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.FirstName }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.Patronymic }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.InsuredPerson, InsuredPerson.BirthDate }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.InsuredPerson, InsuredPerson.Sex }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.InsuredPerson, InsuredPerson.Snils }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.Person, Person.InsuredPerson, InsuredPerson.Doctor, DoctorRef.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.ShortName }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.Okato }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.Region, InsuranceRegion.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.InsuranceCompany, InsuranceCompany.SmoCode }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.PolicyType, PolicyTypeDic.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.PolicyType, PolicyTypeDic.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.MedicalOrganization, MedicalOrganization.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(InsuredPolicy.Note));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.House }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.Building }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.Flat }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.FullText }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.PostIndex }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.Okato }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateAddress, StateAddress.ArchiveDate }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateAddress, StateAddress.Postcode }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.TypeName }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.Locality, StateLocality.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.Locality, StateLocality.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.District, StateDistrict.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.RegistrationAddress, PersonAddress.StateStreet, StateStreet.District, StateDistrict.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.House }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.Flat }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.Building }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.FullText }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.PostIndex }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.Okato }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateAddress, StateAddress.ArchiveDate }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateAddress, StateAddress.Postcode }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.TypeName }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.Locality, StateLocality.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.Locality, StateLocality.Code }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.District, StateDistrict.Name }));
                        AppServices.FieldPaths.Add(AppServices.QueryParts.GetFields(insuredPolicyTable), new ConditionGroup(new Condition[] { InsuredPolicy.ResidenceAddress, PersonAddress.StateStreet, StateStreet.District, StateDistrict.Code }));
                        // The same loaded policies are walked twice, once here to build groups and
                        // again after sending to mark attachments.
                        ExecutionPlan insuredPolicies = AppServices.DataAccess.Load(insuredPolicyTable);
                        AppServices.Progress.Report(currProcess, 50, "Формирование пакета...");
                        // count is the number of people placed into groups. executeCount is the
                        // total number of packs, computed before sending so that the progress
                        // messages have a fixed total.
                        int count = 0;
                        int executeCount = 0;
                        // Maps a doctor code string to its group's records. Every group holds at
                        // least one record, because a key is added only together with its first
                        // record.
                        var peopleSortByHospitalCodeCollection = new Dictionary<string, List<AttachmentRecord>>();
                        // Collects the Ids of policies that must not be marked as sent: those
                        // without built info and those in groups whose send failed.
                        var peopleMissingAttachment = new List<Guid>();
                        foreach (InsuredPolicy insuredPolicy in insuredPolicies)
                        {
                            // A null result from Build puts the policy Id into
                            // peopleMissingAttachment and leaves the policy out of every group.
                            InsuredPerson peopleInfoByHospital = AppServices.PersonInfoBuilder.Build(this, insuredPolicy);
                            List<AttachmentRecord> hospitalPeopleInfo = null;
                            if (peopleInfoByHospital != null)
                            {
                                count++;
                                // Records are grouped by the code of the doctor on the built
                                // person info and wrapped in AttachmentRecord with the flag false.
                                if (peopleSortByHospitalCodeCollection.TryGetValue(AppServices.StringValues.Get(AppServices.RefCodes.GetCode(AppServices.PersonDoctors.Get(peopleInfoByHospital))), out hospitalPeopleInfo))
                                    hospitalPeopleInfo.Add(new AttachmentRecord(insuredPolicy, peopleInfoByHospital, false));
                                else
                                    peopleSortByHospitalCodeCollection.Add(
                                        AppServices.StringValues.Get(AppServices.RefCodes.GetCode(AppServices.PersonDoctors.Get(peopleInfoByHospital))), new List<AttachmentRecord>()
                                        {
                                            new AttachmentRecord(insuredPolicy, peopleInfoByHospital, false)
                                        });
                            }
                            else
                                peopleMissingAttachment.Add(AppServices.GuidValues.Get(AppServices.EntityIds.GetId(insuredPolicy)));
                        }

                        // Counts packs per group by the same rule the send loop uses, where a new
                        // pack begins at every 51st record. With 120 records, the checks at
                        // records 51 and 101 add two packs and the remaining 20 add a third,
                        // giving 3. A group of exactly 50 gives 1.
                        foreach (KeyValuePair<string, List<AttachmentRecord>> section in peopleSortByHospitalCodeCollection)
                        {
                            var countAttach = 0;
                            foreach (AttachmentRecord peopleInfo in section.Value)
                            {
                                if (countAttach++ >= 50)
                                {
                                    executeCount++;
                                    countAttach = 1;
                                }
                            }

                            if (countAttach != 0)
                                executeCount++;
                        }

                        // The reported total uses count and executeCount, so it excludes policies
                        // without built info.
                        AppServices.Progress.Report(currProcess, 60, AppServices.FormatTwo.Apply("Отправка пакетов... (всего {0} записей в {1} пакетах)", count, executeCount));
                        // Looks for one RABBIT_QUEUE row with Status 1 and QueueType 8, taking the
                        // lowest Id first.
                        var queryParamRabbit = new EntityQuery();
                        AppServices.QueryTables.SetTable(queryParamRabbit, "IES.RABBIT_QUEUE");
                        AppServices.QueryOrdering.AddOrder(queryParamRabbit, new MessageList(CompareOperator.Id));
                        var queryParam = new ParameterCollection();
                        AppServices.ParameterBuilder.Add(queryParam, new FilterClause(new ConditionGroup(RabbitQueue.Status), new ConstantValue(1)));
                        AppServices.ParameterBuilder.Add(queryParam, new FilterClause(new ConditionGroup(RabbitQueue.QueueType), new ConstantValue(8)));
                        queryParamRabbit.Where = queryParam;
                        queryParamRabbit.RowLimit = 1;
                        ExecutionPlan connections = AppServices.DataAccess.Load(queryParamRabbit);
                        RabbitConnectionSettings rabbitMQConfiguration = null;
                        // When such a row exists it supplies the connection settings for
                        // RabbitSender. Otherwise every pack goes through BusSender with the
                        // configured MessageBusSettings.
                        if (AppServices.PlanInfo.Count(connections) > 0)
                            rabbitMQConfiguration = (RabbitConnectionSettings)AppServices.PlanRows.Get(connections, 0);
                        // errorMessage collects one line per failed group. It stays null when
                        // every group sends, and that null is what the test after saving checks.
                        StringBuilder errorMessage = null;
                        // prepareCount numbers packs across all groups for the progress text.
                        int prepareCount = 0;
                        // Each group sends inside its own try, so one failing group does not stop
                        // the others.
                        foreach (KeyValuePair<string, List<AttachmentRecord>> section in peopleSortByHospitalCodeCollection)
                        {
                            try
                            {
                                // A new request and pack object are made for each group. The
                                // pack's list is cleared after each send and reused for the next
                                // pack of the same group.
                                var eventSource = new ExportRequest();
                                var data = new AttachmentPack();
                                AppServices.PackItemsInit.Set(data, new List<AttachmentRecord>());
                                int counter = 0;
                                foreach (AttachmentRecord peopleInfo in section.Value)
                                {
                                    // The 51st record triggers sending the 50 already collected.
                                    // The counter then restarts at 1, because that record is added
                                    // right after, so every pack holds at most 50 records.
                                    if (counter++ >= 50)
                                    {
                                        prepareCount++;
                                        // Progress is 60 plus prepareCount * 35 / executeCount,
                                        // divided as integers before rounding. Pack 1 of 3 gives
                                        // 35 / 3 = 11 and reports 71, and the last pack reports
                                        // 95. executeCount is at least 1 here, because only groups
                                        // with records exist.
                                        AppServices.Progress.Report(currProcess, 60 + AppServices.Numbers.ToInt32(AppServices.Rounding.Round(AppServices.Decimals.FromInt32(prepareCount * 35 / executeCount), 0, MidpointRounding.AwayFromZero)), AppServices.FormatThree.Apply("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", count, executeCount, prepareCount));
                                        // The group's doctor code is passed with every pack,
                                        // together with the label Attachment.
                                        if (rabbitMQConfiguration != null)
                                            AppServices.RabbitSender.Send(eventSource, rabbitMQConfiguration, section.Key, data, "Attachment", true, DeliveryFlags.DeliveryMode.Default);
                                        else
                                            AppServices.BusSender.Send(eventSource, IXRARIX.Server.Configuration.MessageBusSettings, section.Key, data, "Attachment", true, DeliveryFlags.DeliveryMode.Default);
                                        counter = 1;
                                        // Clearing after the send empties the shared list for the
                                        // next pack of this group.
                                        AppServices.PackItems.Get(data).Clear();
                                    }

                                    AppServices.PackItems.Get(data).Add(peopleInfo);
                                }

                                // Sends the group's remaining records. counter is 0 only for an
                                // empty group, which cannot occur here.
                                if (counter != 0)
                                {
                                    prepareCount++;
                                    AppServices.Progress.Report(currProcess, 60 + AppServices.Numbers.ToInt32(AppServices.Rounding.Round(AppServices.Decimals.FromInt32(prepareCount * 35 / executeCount), 0, MidpointRounding.AwayFromZero)), AppServices.FormatThree.Apply("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", count, executeCount, prepareCount));
                                    if (rabbitMQConfiguration != null)
                                        AppServices.RabbitSender.Send(eventSource, rabbitMQConfiguration, section.Key, data, "Attachment", true, DeliveryFlags.DeliveryMode.Default);
                                    else
                                        AppServices.BusSender.Send(eventSource, IXRARIX.Server.Configuration.MessageBusSettings, section.Key, data, "Attachment", true, DeliveryFlags.DeliveryMode.Default);
                                    AppServices.PackItems.Get(data).Clear();
                                }
                            }
                            catch (Exception sendException)
                            {
                                // A failure anywhere in a group adds every record of that group to
                                // peopleMissingAttachment, including records in packs sent before
                                // the failure, so none of them is marked as sent. The remaining
                                // groups still go on.
                                foreach (AttachmentRecord peopleInfo in section.Value)
                                    peopleMissingAttachment.Add(AppServices.RecordIds.GetPolicyId(peopleInfo));
                                // The first failure creates the builder, and each failure appends
                                // its text as one line.
                                if (errorMessage == null)
                                {
                                    errorMessage = new StringBuilder();
                                    AppServices.TextAppender.AppendLine(errorMessage, AppServices.ErrorText.Get(sendException));
                                }
                                else
                                    AppServices.TextAppender.AppendLine(errorMessage, AppServices.ErrorText.Get(sendException));
                            }
                        }

                        AppServices.Progress.Report(currProcess, 98, "Сохранение данных...");
                        Process noAttachmentPeopleCalllogs = null;
                        // Marking runs only when at least one group was built. It walks the loaded
                        // policies again and skips any policy whose Id is in
                        // peopleMissingAttachment.
                        if (0 < peopleSortByHospitalCodeCollection.Count)
                        {
                            foreach (InsuredPolicy peopleData in insuredPolicies)
                            {
                                // Contains scans the list, so this check grows with the number of
                                // excluded policies.
                                if (peopleMissingAttachment.Count > 0 && peopleMissingAttachment.Contains(
                                        AppServices.GuidValues.Get(AppServices.EntityIds.GetId(peopleData))))
                                    continue;

                                // Each policy that is not skipped gets its attachment's sent flag
                                // set, and a save process is chained for that attachment.
                                AppServices.BoolFields.Set(AppServices.AttachmentStates.GetIsSent(AppServices.PolicyAttachments.Get(peopleData)), true);

                                // The first save becomes the head of the chain, and later saves
                                // are appended, so a single run below saves them all.
                                if (noAttachmentPeopleCalllogs == null)
                                    noAttachmentPeopleCalllogs = AppServices.SaveProcesses.Create(AppServices.PolicyAttachments.Get(peopleData));
                                else
                                    AppServices.ProcessChain.Append(noAttachmentPeopleCalllogs, AppServices.SaveProcesses.Create(AppServices.PolicyAttachments.Get(peopleData)));
                            }

                            if (noAttachmentPeopleCalllogs != null)
                                AppServices.ProcessRunner.Run(noAttachmentPeopleCalllogs);
                        }

                        // The exception is thrown only after the successful groups are saved. A
                        // partial failure therefore keeps their sent marks while still reporting
                        // the error through the catch.
                        if (errorMessage != null)
                            throw new Exception(AppServices.VersionFormatter.Format(errorMessage));

                        isSuccessful = true;
                    }
                    catch (Exception exc)
                    {
                        isSuccessful = false;
                        // The error text goes both to the log row and to the process result
                        // message.
                        AppServices.TextFields.Set(AppServices.LogRowErrors.Get(logRowData), AppServices.VersionFormatter.Format(AppServices.ErrorText.Get(exc)));
                        AppServices.ProcessResult.SetMessage(currProcess, AppServices.FormatOne.Apply("В процессе выгрузки возникли следующие ошибки: {0}", AppServices.ErrorText.Get(exc)));
                    }
                    finally
                    {
                        // The log row is saved and the busy flag is cleared on every path, and
                        // then the success flag is written to the output.
                        AppServices.EntitySaver.Save(logRowData);
                        AppServices.BusyState.Set(false);
                    }

                    AppServices.ResponseWriter.Write(output, currProcess, isSuccessful);
                    break;
                }

                // Imports an attachment CSV, possibly zipped, into the table named by
                // CSVTempTableName, and chains sp_LoadCSVAttachments with that name.
                case "LoadAttachmentsFilesProcess":
                {
                    string csvUnCompressedFilePath = (string)AppServices.ProcessLookup.GetValue(currProcess, "CSVFilePath");
                    string tableName = (string)AppServices.ProcessLookup.GetValue(currProcess, "CSVTempTableName");
                    byte[] content = (byte[])AppServices.ProcessLookup.GetValue(currProcess, "CSVFileContent");
                    // The content is treated as a zip archive when no path is given or when the
                    // path ends in .zip, compared case-insensitively; otherwise the bytes are used
                    // as they are. The path is used only for this test, and the data always comes
                    // from CSVFileContent.
                    if (AppServices.TextChecks.IsEmpty(csvUnCompressedFilePath) || AppServices.TextCompare.Same(AppServices.PathParts.GetExtension(csvUnCompressedFilePath), ".zip", StringComparison.InvariantCultureIgnoreCase))
                    {
                        AppServices.Progress.Report(currProcess, 10, "Распаковываем архив. Это может занять несколько минут. Пожалуйста, подождите...");
                        var requestParameters = new FileSet();
                        AppServices.ZipReader.Load(requestParameters, content);
                        // Only the first archive entry is taken and any further entries are
                        // ignored. An empty archive leaves content null.
                        if (AppServices.FileSetEntries.Get(requestParameters).Count > 0)
                            content = AppServices.FileSetEntries.Get(requestParameters)[0].Content;
                        else
                            content = null;
                    }

                    AppServices.Progress.Report(currProcess, 20, "Копируем файл. Это может занять несколько минут. Пожалуйста, подождите...");
                    // The content is always written to a new temporary file, and that file becomes
                    // the import source.
                    string tempFileName = AppServices.TempFiles.GetName();
                    AppServices.FileWriter.WriteAllBytes(tempFileName, content);
                    Hashtable parameters = new Hashtable();
                    // The procedure receives the same table name as the CSV source below, which
                    // links it to the imported data.
                    AppServices.HashtableOps.Set(parameters, "TableName", tableName);
                    AppServices.ProcessChain.Append(currProcess, AppServices.ProcedureProcesses.Create("sp_LoadCSVAttachments", parameters));
                    var tableParameterSource = new CsvSourceProcess();
                    tableParameterSource.ClearTable = true;
                    tableParameterSource.Files = new List<FileSourceEntry> { new FileSourceEntry(tempFileName, tableName) };
                    tableParameterSource.CreateTable = true;
                    tableParameterSource.Schema = "dbo";
                    // The column mode and the 1251 encoding match
                    // LoadRespCsAttachmentsFilesProcess, but no delimiter is set here.
                    AppServices.ImportOptions.SetColumnMode(tableParameterSource, 6);
                    AppServices.ImportEncoding.Set(tableParameterSource, AppServices.Encodings.GetByCodePage(1251));
                    // As in the first branch, the import is registered on currProcess in
                    // background mode and runs after this method returns.
                    AppServices.ProcessSources.Add(currProcess, tableParameterSource);
                    AppServices.ProcessModes.SetBackground(currProcess, true);
                    AppServices.Progress.Report(currProcess, 30, "Загружаем прикрепления. Это может занять несколько минут. Пожалуйста, подождите...");
                    break;
                }

                case "ExportAttachmentsFiles_M1_Process":
                    // Each export case calls FileExport.Run with a process name, the key of a
                    // result file path and a short code.
                    AppServices.FileExport.Run(this, "ExportAttachmentsFiles_M1_Process", "ExportAttachments2AlritoResult_M1_FilePath", "MLE");
                    break;

                case "ExportAttachmentsFiles_M2_Process":
                    // The M2 case passes the M1 process name and differs from M1 only in the path
                    // key.
                    AppServices.FileExport.Run(this, "ExportAttachmentsFiles_M1_Process", "ExportAttachments2AlritoResult_M2_FilePath", "MLE");
                    break;

                case "ExportAttachmentsFiles_G_Process":
                    // The G case passes its own process name, its own path key and a different
                    // code.
                    AppServices.FileExport.Run(this, "ExportAttachmentsFiles_G_Process", "ExportAttachments2AlritoResult_G_FilePath", "GXW");
                    break;
            }
        }
    }
}
