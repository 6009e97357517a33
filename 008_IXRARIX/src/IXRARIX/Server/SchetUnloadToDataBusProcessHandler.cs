/*
 * Two processes do all their work in Prepare. SchetUnloadToDataBus takes one OMS_SCHET, fetches
 * its file name, builds its XML files with SchetReestrProcessHandler.GetSchetXmlFiles, wraps them
 * as a zip in a RabbitMessageObject, and sends it to the company's integration bus queue.
 * UnloadSchetProcess queries schets of a chosen type whose reestr close date falls in a date
 * range, optionally narrowed by a user filter. It builds one zip per schet and returns a
 * dictionary from file name to zip bytes as the process output, updating the progress status along
 * the way.
 */
using GEst;
using GEst.Common;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using Npgsql;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Server.Reports;

namespace IXRARIX.Server
{
    internal class SchetUnloadToDataBusProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IXRARIX", nameof(SchetUnloadToDataBusProcessHandler));

        public override List<ProcessKey> GetProcessKeys()
        {
            var result = new List<ProcessKey>();

            // The first key is bound to the OMS_SCHET entity. The second is matched by name only.
            result.Add(new ProcessKey("SchetUnloadToDataBus", OMS_SCHET._Entity));
            result.Add(new ProcessKey("UnloadSchetProcess"));

            return result;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // Both the name and the object type must match, or nothing is sent.
            if (process.Name == "SchetUnloadToDataBus" && process.Object is OMS_SCHET)
            {
                OMS_SCHET schet = (OMS_SCHET)process.Object;

                // Replacing FetchAttributes makes Fetch load FILENAME and the linked file name,
                // which are read just below.
                schet.FetchAttributes = new PathsCollection(new Path(OMS_SCHET.silSchetFile, FILE.siaName));
                schet.FetchAttributes.Add(OMS_SCHET.siaFILENAME);
                schet.Fetch();

                RabbitMessageObject msg = new RabbitMessageObject();
                msg.Result = "SMOUnload";
                msg.File = new FileZip();
                // The zip is named from FILENAME plus .ZIP, so ABC becomes ABC.ZIP, and that name
                // is also passed to GetSchetXmlFiles.
                msg.File.Name = schet.FILENAME.Value + ".ZIP";
                string spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXml");
                var file = SchetReestrProcessHandler.GetSchetXmlFiles(schet, spName, msg.File.Name);
                msg.File.Files = file;

                var sender = new RabbitClient();

                var companySettings = CompanySettingsHolder.CurrentHolder[LocalConfiguration.CompanySettingsId.Value];

                // The message goes to the queue named in the company settings, together with the
                // current SMO code and the label Schet.
                sender.Send(companySettings.IntegrationBusQueue.Value, LocalConfiguration.CurrentSmo.SMOCOD.Value, msg, "Schet");

            }

            if (process.Name == "UnloadSchetProcess")
            {
                // Progress starts at 0 and reaches 100 only after every schet is packed.
                process.SetProcesStatus(0, "Выгрузка счетов...");
                UnloadSchetSettings unloadSettigs = (UnloadSchetSettings)process.GetParameterValue("UnloadSchetSettingsParam");

                // A ByFolder unload returns here without setting any output.
                if (unloadSettigs.UnloadType == UnloadType.ByFolder)
                {
                    return;
                }

                // If no type is chosen, the unload falls back to OMS schets.
                if (unloadSettigs.SchetType == null)
                {
                    unloadSettigs.SchetType = new UnloadSchetType(OMS_SCHET._Entity, "ОМС счёт");
                }

                Criteria crit = new Criteria();
                crit.Add(new Criterion(BaseObject.SSObjectTypeID, new ConstOperand(unloadSettigs.SchetType.Entity), CriterionOperator.EQ));
                // The upper bound is DateEnd plus one day with LT, so every closure on DateEnd is
                // included, up to its last moment.
                crit.Add(new Criterion(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstOperand(unloadSettigs.DateBegin), CriterionOperator.GE));
                crit.Add(new Criterion(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new ConstOperand(unloadSettigs.DateEnd.AddDays(1)), CriterionOperator.LT));

                // The optional filter text is parsed into a lexem, its user queries are resolved
                // from the settings' parameters, and it is added to the date criteria.
                if (!string.IsNullOrEmpty(unloadSettigs.FilterString))
                {
                    ILexem filterCriteria = LexemProcessor.Parse(unloadSettigs.FilterString);
                    UserQueryOperand.ImportResolvedUserQueries(filterCriteria, unloadSettigs.Parameters);
                    crit.Add(filterCriteria);
                }

                Query query = new Query(unloadSettigs.SchetType.Entity, crit);
           

                PathsCollection attrs = new PathsCollection();

                // When both IsMO and IsSMO are set, the results are ordered by CODE_MO first and
                // then by PLAT.
                if (unloadSettigs.IsMO)
                {
                    query.AddLexemToOrderBy(new Path(new StepAs(OMS_SCHET._Entity), OMS_SCHET.sipCODE_MO));
                }

                if (unloadSettigs.IsSMO)
                {
                    query.AddLexemToOrderBy(new Path(new StepAs(OMS_SCHET._Entity), OMS_SCHET.sipPLAT));
                }

                // FILENAME is always requested because it names each zip and its progress message.
                attrs.Add(unloadSettigs.GetRequiredAttributes());
                attrs.Add(new Path(SCHET.siaFILENAME));

                query.ReturnAttributes = attrs;

                Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

                QueryResult result = query.Run();

                int i = 0;

                foreach (OMS_SCHET schet in result)
                {
                    i++;
                    // Integer division, so 3 of 7 gives 42. The loop body only runs when Count is
                    // at least 1, so the divisor is never zero.
                    int percent = i * 100 / result.Count;
                    process.SetProcesStatus(percent, string.Format("Выгрузка счетов... " + schet.FILENAME.Value));

                    FileZip file = new FileZip();
                    file.Name = schet.FILENAME.Value + ".ZIP";

                    string spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXml");

                    var xmlFiles = SchetReestrProcessHandler.GetSchetXmlFiles(schet, spName, file.Name, true);

                    // One schet with no XML aborts the whole unload, and no files are returned.
                    if (xmlFiles == null || xmlFiles.Count == 0)
                    {
                        throw new ClientInformationException("Процедура не вернула результат по счёту " + schet.FILENAME.Value, "Выгрузка счетов", GEst.Common.UI.MessageBoxIcon.Warning);
                    }


                    // The final zip name comes from the first XML file. The name set earlier was
                    // only passed to GetSchetXmlFiles.
                    file.Name = System.IO.Path.GetFileNameWithoutExtension(xmlFiles[0].Name) + ".ZIP";
                    file.Files = xmlFiles;

                    // Every name returned by GetFileNames gets its own copy of the same zip
                    // content.
                    foreach (var fileName in unloadSettigs.GetFileNames(schet, file.Name))
                    {
                        var fname = fileName;
                        // A clashing name gets " - " and a new GUID before its extension, so a.zip
                        // becomes "a - <guid>.zip".
                        if (files.ContainsKey(fname))
                        {
                            fname = $"{System.IO.Path.GetFileNameWithoutExtension(fname)} - {Guid.NewGuid()}{System.IO.Path.GetExtension(fname)}";
                        }

                        files.Add(fname, file.GetContent());
                    }
                }

                process.SetProcesStatus(100, "Процесс завершен!");

                // The output is the name-to-bytes dictionary built above.
                processOutput[process] = files;
            }
        }
    }
}
