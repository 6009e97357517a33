/*
 * Imports an act for a bill. LoadAct takes the act XML, either passed in or unpacked from the
 * entry's archive by ExtractXml, and checks whether the bill already has an outer act. It then
 * drops any replaced act and runs the load inside one database transaction, and after that binds,
 * links and recalculates the bill. It returns either the loader's error dictionary or an
 * ActImportResult, so callers must test the returned type. IsSchetTypeAllowed checks a bill type
 * name against bit flags in the source settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Common.Accessors;

namespace ActImport
{
    internal partial class ActImportStep : AProcessStart
    {
        public ActImportStep()
        {
            // Each instance gets its own string-keyed record locker.
            recordLocker = new RecordLocker<string>();
        }

        /// <summary>
        /// Progress is reported at 45, 55, 90, 92 and 100 percent. Any exception, including the two
        /// guard exceptions below, is rethrown as the inner exception of a new Exception.
        /// </summary>
        private object LoadAct(ImportedEntry entry, BillEntity bill, string xml, string targetName, RaldaVia.Common.Process progressProcess, ImportSession session, ImportJournal journal)
        {
            // Starts true, so a failure before the settings are read skips the DropIsLoadingflag
            // process in finally. It is cleared once they are read, and set again right after the
            // success path runs that process, so finally does not repeat it.
            bool flagDropped = true;

            try
            {
                AppServices.ProgressReporter.Report(progressProcess, 45, "Подготовка загрузки...");

                // Uses the first settings record from the cache; the act-replace and distribution
                // flags below are read from it.
                InsuranceSource.SourceSettings settings = ((RecordCacheBase<string, InsuranceSource.SourceSettings>)CacheRegistry.EmptyCast).GetValues()[0];
                flagDropped = false;

                // The XML is taken from the entry's archive content only when none is passed in.
                if (xml == null)
                {
                    AppServices.EntryDescriptor.Resolve(AppServices.EntryFiles.GetFile(entry));
                    byte[] fileBytes = (byte[])AppServices.ContentReader.Read(AppServices.EntryData.GetContent(entry));

                    xml = ExtractXml(fileBytes);
                }

                // Loads the bill's outer-act link and refreshes the bill before the existing-act
                // check below reads it.
                AppServices.RelationLoader.Load(AppServices.BillRelations.Get(bill), MedicalActResultTypes.AccountEntity.OuterActsLink);

                AppServices.ConditionalLoader.Load(AppServices.BillRelations.Get(bill), new ConditionGroup(new Condition[]{MedicalActResultTypes.AccountEntity.OuterActsLink, OuterAct.AccountLink}));
                AppServices.EntityRefresh.Apply(bill);

                bool replaceExisting = false;
                // An existing act blocks the import when a work bill is set on it. Otherwise it is
                // replaced only when the source's act-replace flag is true, and the import fails
                // if that flag is not set.
                if (AppServices.BillActs.GetOuterAct(bill) != null)
                {
                    if (!LowLevelDataAccess.IsEmptyDBID(AppServices.OuterActInfo.GetWorkBillId(AppServices.BillActs.GetOuterAct(bill))) && AppServices.ValueCheck.IsTrue(AppServices.OuterActInfo.GetWorkBillId(AppServices.BillActs.GetOuterAct(bill))))
                    {
                        throw new Exception("На предыдущий акт для этого счета создан счет в работе, удаление старого акта невозможно");
                    }
                    else
                    {
                        if (AppServices.ValueCheck.IsTrue(AppServices.SourceSettingsReader.GetActReplaceFlag(settings)))
                        {
                            replaceExisting = true;
                        }
                        else
                        {
                            throw new Exception("Уже существует акт для этого счета, если необходимо его перезагрузить то удалите старый акт вручную");
                        }
                    }
                }

                AppServices.ProgressReporter.Report(progressProcess, 55, "Загрузка файла в базу данных...");
                // Throws InvalidCastException if the entry is not an ActEntry.
                OuterAct outerAct = (OuterAct)AppServices.EntityReader.Read(((ActEntry)entry).Content, "IES.OUTER_ACT", true);

                AppServices.ActStorage.Prepare(outerAct);

                DateTime loadDate = AppServices.Clock.Now();
                Dictionary<string, object> errors = new Dictionary<string, object>();

                using (IDbConnection connection = AppServices.ConnectionFactory.Create(AppServices.ConnectionStrings.Get()))
                {
                    AppServices.ConnectionOpener.Open(connection);
                    using (IDbTransaction transaction = AppServices.TransactionFactory.Begin(connection))
                    {
                        // The old act is dropped in the same transaction as the load, so the drop
                        // is committed only together with the new act.
                        if (replaceExisting)
                        {
                            Dictionary<string, object> dropParameters = new Dictionary<string, object>();
                            dropParameters.Add("OuterActID", AppServices.EntityIds.GetId(AppServices.BillActs.GetOuterAct(bill)));
                            AppServices.StoredProcedures.Execute(connection, transaction, "sp_DropOuterAct", dropParameters);
                        }
                        Dictionary<string, object> loadParameters = new Dictionary<string, object>();
                        loadParameters.Add("ActID", AppServices.EntityIds.GetId(outerAct));
                        loadParameters.Add("SchetID", AppServices.EntityIds.GetId(bill));
                        loadParameters.Add("xml", xml);
                        loadParameters.Add("LoadDate", loadDate);
                        // Set to DBNull when there is no current user or no current session.
                        loadParameters.Add("Users", AppServices.CurrentUser.Get() == null || AppServices.CurrentSession.Get() == null ? DBNull.Value : AppServices.EntityIds.GetId(AppServices.CurrentUser.Get()));
                        AppServices.ActLoader.Load(connection, transaction, targetName, false, loadParameters, errors, AppServices.EntryDescriptor.Resolve(AppServices.EntryFiles.GetFile(entry)), AppServices.EntryVersion.Get(entry), "2.1", progressProcess, session, journal);
                        // Returning here skips the commit and leaves flagDropped false, so finally
                        // still runs the drop process. The caller receives the error dictionary
                        // instead of a result.
                        if (errors.Count > 0)
                        {
                            return errors;
                        }

                        AppServices.TransactionCommitter.Commit(transaction);
                    }
                }

                // Binding, linking and recalculation run only after the commit has gone through.
                AppServices.ActBinder.Bind(outerAct, (MedicalActResultTypes.AccountEntity)AppServices.BillAccounts.Get(bill));

                AppServices.ActLinker.Link(entry, outerAct);

                AppServices.ActStorage.Complete(entry);

                AppServices.ProgressReporter.Report(progressProcess, 90, "Пересчет сумм счета...");
                Hashtable recalcParameters = new Hashtable();
                AppServices.TableWriter.Add(recalcParameters, "SchetID", AppServices.EntityIds.GetId(bill));
                AppServices.ProcessRunner.Run(AppServices.ProcedureProcesses.Create("sp_SchetWithOuterActRecalc", recalcParameters));

                AppServices.ProcessRunner.Run(new RaldaVia.Common.Process("DropIsLoadingflag"));
                flagDropped = true;

                // Distribution runs after the drop process, so a failure here does not run that
                // process a second time.
                if (!LowLevelDataAccess.IsEmptyDBID(AppServices.SourceSettingsReader.GetDistributionFlag(settings)) && AppServices.ValueCheck.IsTrue(AppServices.SourceSettingsReader.GetDistributionFlag(settings)))
                {
                    AppServices.ProgressReporter.Report(progressProcess, 92, "Рассылка полученной информации по МО");
                    AppServices.LpuDistribution.Send(bill);
                }

                AppServices.ProgressReporter.Report(progressProcess, 100, "Готово...");
                return new ActImportResult { NewOuterAct = outerAct };
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка => ", ex);
            }
            finally
            {
                if (!flagDropped)
                {
                    AppServices.ProcessRunner.Run(new RaldaVia.Common.Process("DropIsLoadingflag"));
                }
            }
        }

        /// <summary>
        /// Unpacks the archive into name-to-content pairs and loads the first entry whose
        /// upper-cased extension matches .XML; First throws when no entry matches. An empty archive
        /// leaves the document unloaded. A null XmlResolver keeps external resources from being
        /// resolved.
        /// </summary>
        private string ExtractXml(byte[] archive)
        {
            Dictionary<string, string> files = (AppServices.ArchiveReader.Unpack(archive) ?? throw new Exception("Не удается распаковать файл!"));
            XmlDocument document = new XmlDocument { XmlResolver = null };

            if (files.Count() > 0)
            {
                AppServices.XmlLoader.Load(document, files.Where(file => AppServices.TextMatcher.Matches(AppServices.TextCase.ToUpper(AppServices.FileNames.GetExtension(file.Key)), ".XML")).First().Value);
            }

            return AppServices.XmlText.Normalize(AppServices.DocumentText.GetXml(document));
        }

        /// <summary>
        /// Each known bill type needs its bit in the source flags: OMS_SCHET 2, MTR_SCHET_LPU 4,
        /// MTR_SCHET_IN 8, TEMP_SCHET 16, and any other name is allowed. With flags 6,
        /// IES.MTR_SCHET_IN gives 6 &amp; 8 = 0, which is not 8, so the method returns false.
        /// IES.OMS_SCHET gives 6 &amp; 2 = 2 and passes.
        /// </summary>
        private bool IsSchetTypeAllowed(InsuranceSource.SourceSettings settings, string typeName)
        {
            if (AppServices.TextMatcher.Matches(typeName, "IES.OMS_SCHET") && (AppServices.FlagValue.ToInt(AppServices.SourceFlags.Get(settings)) & 2) != 2)
            {
                return false;
            }

            if (AppServices.TextMatcher.Matches(typeName, "IES.MTR_SCHET_LPU") && (AppServices.FlagValue.ToInt(AppServices.SourceFlags.Get(settings)) & 4) != 4)
            {
                return false;
            }

            if (AppServices.TextMatcher.Matches(typeName, "IES.MTR_SCHET_IN") && (AppServices.FlagValue.ToInt(AppServices.SourceFlags.Get(settings)) & 8) != 8)
            {
                return false;
            }

            if (AppServices.TextMatcher.Matches(typeName, "IES.TEMP_SCHET") && (AppServices.FlagValue.ToInt(AppServices.SourceFlags.Get(settings)) & 16) != 16)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the content-logging setting once for the type, with "0" as the default.
        /// </summary>
        static ActImportStep()
        {
            logMessageContent = AppServices.SettingsReader.Read("RabbitMessageContentLogEnable", "Логирование контента rabbit:bill", "0");
        }
    }
}
