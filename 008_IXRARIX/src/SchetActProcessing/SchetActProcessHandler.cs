/*
 * Serves two named processes on an account entity (SCHET): "SchetActXmlProcesss" builds the act
 * XML files, and "SchetActSignProcesss" packs the account XML into a zip for signing. Both take
 * the entity from the process, touch the file-name paths they need, call UpdateSilreference, then
 * fetch file attachments through a named stored query via DBManager.GetClobFLAsFL. The act process
 * names its output by entity type (MTR_SCHET or OMS_SCHET), may zip the attachments, and hands a
 * name-to-bytes dictionary to the output. The sign process always zips and returns the bytes plus
 * a FileName property.
 */
using GEst.Expression;
using IXRARIX.Entities;
using StoredProcedures;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;
using FileAttachment = d969cd463b4c49708e6c61d3dceb7653.FileAttachment;
using HandlerKey = __n941caabadd16db0ddcda5f70.HandlerKey;

namespace SchetActProcessing
{
    /// <summary>
    /// Обработчик процессов формирования файлов акта по счету и архива счета для подписи
    /// </summary>
    internal sealed class SchetActProcessHandler : ProcessCore.ProcessHandlerBase
    {
        static SchetActProcessHandler()
        {
            // Runs once per type, before first use, and builds the key from a fixed pair of
            // strings.
            fmb = new HandlerKey("IES", "CreateSchetActXmlProcessHandler");
        }

        /// <summary>
        /// Описания процессов для показа в шаблоне процесса
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
        {
            // Both descriptors use the entity type "IES.SCHET"; their names must match the strings
            // tested in ExecuteProcess, apart from case.
            return new List<ProcessModel.ProcessDescriptor>
            {
                new ProcessModel.ProcessDescriptor("SchetActXmlProcesss", "IES.SCHET"),
                new ProcessModel.ProcessDescriptor("SchetActSignProcesss", "IES.SCHET")
            };
        }

        /// <summary>
        /// Формирует файлы акта по счету или архив счета для подписи
        /// </summary>
        /// <param name="process">Объект процесса</param>
        /// <param name="processOutput">Выходной объект процесса</param>
        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            // Any other process name matches neither branch and leaves processOutput untouched.
            if (process.ProcessName.EqIgnoreCase("SchetActXmlProcesss"))
            {
                var schetEnt = process.GetEntity() as SCHET;
                // An entity that is not a SCHET gives null from "as", and nothing is produced.
                if (schetEnt != null)
                {
                    // The return values of these GetValue calls are discarded; the paths cover the
                    // account and act file names, the OMS file name, both TFOMS codes and the year
                    // that later lines read.
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { SCHET.silSchetFile, FILE.siaName }));
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { SCHET.silSchetActFile, FILE.siaName }));
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.siaFILENAME }));
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET_IN"), IXRARIX.Entities.MTR_SCHET.sipTFOMS_IN, IXRARIX.Entities.F001_TFOMS.siaTF_KOD }));
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.MTR_SCHET_IN"), IXRARIX.Entities.MTR_SCHET.sipTFOMS_OUT, IXRARIX.Entities.F001_TFOMS.siaTF_KOD }));
                    schetEnt.GetValue(new Path((ExpressionRoot.PathSegment)IXRARIX.Entities.SCHET.siaYEAR));
                    schetEnt.UpdateSilreference();

                    // Unboxing to bool throws if the IsZipActFile property is missing or null, so
                    // callers must set it.
                    var isZipActFile = (bool)process.Property("IsZipActFile");
                    bool reCreateActFileWithoutName = ((string)process.Property("ActResult")).EqIgnoreCase("ReCreateActFileWithoutName");

                    string actFileName = "";
                    string extensionForApplyZipArchive = "";
                    // MTR_SCHET archives get an "oms" extension and every other SCHET gets "zip";
                    // the value is used only when isZipActFile is true.
                    if (schetEnt is IXRARIX.Entities.MTR_SCHET)
                    {
                        extensionForApplyZipArchive = "oms";
                    }
                    else
                    {
                        extensionForApplyZipArchive = "zip";
                    }

                    // This attachment goes first in the list and is given actFileName further
                    // down, so the output holds it under the act name in both branches.
                    var siaSchetFile = FileExt.CreateFL(schetEnt.Id.Value, "");
                    List<FileAttachment> zipArchiveFL = new List<FileAttachment>();
                    List<FileAttachment> schetActFLs = null;

                    zipArchiveFL.Add(siaSchetFile);
                    string spGetSchetOmsXml = MetaQueries.GetQueryByName(SpReplaceDictionary.Main, "sp_GetSchetActMoreXml");

                    if (reCreateActFileWithoutName)
                    {
                        // When the act is recreated without a name, the file keeps the name of the
                        // existing act file and this name is passed to the query.
                        actFileName = System.IO.Path.GetFileNameWithoutExtension(Convert.ToString(schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { SCHET.silSchetActFile, FILE.siaName })))) + ".xml";
                        schetActFLs = DBManager.GetClobFLAsFL(schetEnt, spGetSchetOmsXml, actFileName);
                    }
                    else
                    {
                        if (schetEnt is IXRARIX.Entities.MTR_SCHET mtrSchetEnt)
                        {
                            var tfInCode = mtrSchetEnt.TFOMS_IN.TF_KOD.GetString();
                            var tfOutCode = mtrSchetEnt.TFOMS_OUT.TF_KOD.GetString();
                            // PadLeft only pads: year 5 gives "05", 24 stays "24", and a
                            // four-digit year is kept whole.
                            var yearCode = mtrSchetEnt.YEAR.GetInt().ToString().PadLeft(2, '0');
                            // The counter key includes tfOutCode, so numbering runs separately for
                            // each outgoing code.
                            int nomRecord = EntityCounter.GetNextValue("IES.MTR_SCHET_OUT", "MtrOutSchetActPacket-" + tfOutCode);
                            // Example: tfInCode "45", tfOutCode "77", year 24 and counter 7 give
                            // "A4577240007.xml"; the counter is zero-padded to at least four
                            // digits.
                            actFileName = $"A{tfInCode}{tfOutCode}{yearCode}{nomRecord:0000}.xml";
                        }
                        else
                        {
                            // Any SCHET that is not an MTR_SCHET is taken as an OMS_SCHET; another
                            // subtype makes this cast throw InvalidCastException.
                            var omsSchetEnt = (OMS_SCHET)schetEnt;
                            if (omsSchetEnt.FILENAME.IsNullOrEmpty())
                            {
                                throw new Exception("Поле FILENAME содержит пустое значение!");
                            }

                            // Example: FILENAME "HM123.xml" and Id 42 give "AHM123.xml", then
                            // "42AHM123.xml" once the Id is prefixed.
                            actFileName = "A" + System.IO.Path.GetFileNameWithoutExtension(omsSchetEnt.FILENAME.GetString()) + ".xml";
                            actFileName = (schetEnt.Id.Value + actFileName);
                        }

                        // Unlike the recreate branch, the query gets an empty file name here.
                        schetActFLs = DBManager.GetClobFLAsFL(schetEnt, spGetSchetOmsXml, "");
                    }

                    siaSchetFile.FileName = actFileName;
                    // A null or empty result leaves only the account attachment in the list.
                    if (schetActFLs != null && schetActFLs.Count > 0)
                    {
                        zipArchiveFL.AddRange(schetActFLs);
                    }

                    // Keys are file names, so Dictionary.Add throws ArgumentException if two
                    // attachments share a name.
                    var zipArchiveContents = new Dictionary<string, byte[]>();
                    if (isZipActFile)
                    {
                        ZipModel.ZipArchive zipDataEnt = new ZipModel.ZipArchive();
                        ZIPDataExt.CreateZIPByFl(zipDataEnt, zipArchiveFL);
                        // Example: actFileName "A4577240007.xml" on an MTR_SCHET gives an archive
                        // named "A4577240007.oms".
                        zipDataEnt.FileName = (System.IO.Path.GetFileNameWithoutExtension(actFileName) + "." + extensionForApplyZipArchive);
                        zipArchiveContents.Add(zipDataEnt.FileName, zipDataEnt.GetData());
                    }
                    else
                    {
                        foreach (var fileItem in zipArchiveFL)
                        {
                            zipArchiveContents.Add(fileItem.FileName, fileItem.FileData);
                        }
                    }

                    processOutput.SetProcessResultAsActive(process, zipArchiveContents);
                }
            }
            else if (process.ProcessName.EqIgnoreCase("SchetActSignProcesss"))
            {
                var schetEnt = process.GetEntity() as SCHET;
                if (schetEnt != null)
                {
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { SCHET.silSchetFile, FILE.siaName }));
                    // Also touches the file name of the main account, reached through
                    // sipSchetMain.
                    schetEnt.GetValue(new Path(new ExpressionCore.PathSegment[] { SCHET.sipSchetMain, SCHET.silSchetFile, FILE.siaName }));

                    schetEnt.UpdateSilreference();
                    var actResult = (string)process.Property("ActResult");
                    string spGetSchetOmsXml = MetaQueries.GetQueryByName(SpReplaceDictionary.Main, "sp_GetSchetOmsXml");
                    // "CreateToSMO" switches to the SMO variant of the query, and any other
                    // ActResult keeps the default one.
                    if (actResult.EqIgnoreCase("CreateToSMO"))
                    {
                        spGetSchetOmsXml = MetaQueries.GetQueryByName(SpReplaceDictionary.Main, "sp_GetSchetOmsXmlForSMO");
                    }

                    var schetActFLs = DBManager.GetClobFLAsFL(schetEnt, spGetSchetOmsXml, "", true);

                    var zipData = new ZipModel.ZipArchive();
                    ZIPDataExt.CreateZIPByFl(zipData, schetActFLs);
                    // The zip is named after the first fetched file, so the query must return at
                    // least one file, or indexing throws ArgumentOutOfRangeException; for example,
                    // "HM123.xml" gives "HM123.zip".
                    zipData.FileName = (System.IO.Path.GetFileNameWithoutExtension(schetActFLs[0].FileName) + ".zip");
                    // The name is set as an output property, while the result itself carries only
                    // the zip bytes.
                    processOutput.Property("FileName", zipData.FileName);
                    processOutput.SetProcessResultAsActive(process, zipData.GetData());
                }
            }
        }
    }
}
