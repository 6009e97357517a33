/*
 * Builds the output files for two processes that run on an SCHET object: creating an act package
 * and creating a signing package. For the act process it loads file names, fund codes and the
 * year, works out the act file name, and gathers the main act file and the stored-procedure XML
 * files. It then either zips them with report files or returns them loose, as a name-to-bytes
 * dictionary. For the sign process it picks a stored procedure from the ActResult parameter and
 * zips the returned XML files with the archive reports. It stores that zip's name and bytes in
 * processOutput.
 */
namespace IXRARIX.Server
{
    using IXRARIX.Entities;
    using IXRARIX.Processes;
    using System;
    using System.Collections.Generic;
    using static IXRARIX.Server.SchetReestrProcessHandler;
    using GEst.Common;
    using GEst.Common.UI;
    using RaldaVia.Common;
    using GEst.Expression;
    using RaldaVia.Exceptions;

    internal sealed class CreateSchetActXmlProcessHandler : BaseHandler
    {

        public static ComponentKey Key = new ComponentKey("IES", "CreateSchetActXmlProcessHandler");

        /// <summary>
        /// Both processes are registered for the same object type, so Prepare tells them apart by
        /// process.Name.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = new List<ProcessKey>();
            list.Add(new ProcessKey("SchetActXmlProcesss", "IES.SCHET"));
            list.Add(new ProcessKey("SchetActSignProcesss", "IES.SCHET"));
            return list;
        }

        /// <summary>
        /// Writes nothing to processOutput when the name is neither process or the object is not an
        /// SCHET.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "SchetActXmlProcesss" && process.Object is SCHET schet)
            {
                // These paths must be queued before Fetch so that SchetActFile.Name, FILENAME, the
                // TF_KOD codes and YEAR are loaded when the branches below read them.
                schet.FetchAttributes.Add(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                schet.FetchAttributes.Add(new Path(SCHET.silSchetActFile, RaldaVia.Entities.FILE.siaName));
                schet.FetchAttributes.Add(new Path(new StepAs("IES.OMS_SCHET"), SCHET.siaFILENAME));
                schet.FetchAttributes.Add(new Path(new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD));
                schet.FetchAttributes.Add(new Path(new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD));
                schet.FetchAttributes.Add(new Path(SCHET.siaYEAR));
                schet.Fetch();
                bool isZip = (bool)process.GetParameterValue("IsZipActFile");
                bool isDelFile = (string)process.GetParameterValue("ActResult") == "ReCreateActFileWithoutName";
                string fileNameSchetAct = "";
                // The extension is used only for the zip name: MTR_SCHET objects get "oms" and all
                // others get "zip".
                string extension = schet is MTR_SCHET ? "oms" : "zip";

                // The main act file goes first in addFiles, but its name is set only after the
                // branch below has chosen it.
                var mainFile = SchetReestrProcessHandler.GetSchetActXmlFile((Guid)schet.PrimaryKey, "");
                var addFiles = new List<File>();
                List<File> xmlFiles = null;
                addFiles.Add(mainFile);

                string spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetActMoreXml");
                if (isDelFile)
                {
                    // Reuses the base name of the existing act file, so "A123.zip" becomes
                    // "A123.xml".
                    fileNameSchetAct = System.IO.Path.GetFileNameWithoutExtension(schet.SchetActFile.Name.Value) + ".xml";
                    xmlFiles = GetSchetXmlFiles(schet, spName, fileNameSchetAct);
                }
                else
                {
                    if (schet is MTR_SCHET mtrSchet)
                    {
                        var tfOut = mtrSchet.TFOMS_OUT.TF_KOD.Value;
                        var tfIn = mtrSchet.TFOMS_IN.TF_KOD.Value;
                        // Keeps the year digits after the first two, so 2023 gives "23".
                        var year = mtrSchet.YEAR.Value.ToString().Substring(2);
                        int code = GenerateNumberProceses.Run("IES.MTR_SCHET_OUT", $"MtrOutSchetActPacket-{tfIn}");
                        // For example, tfOut "45", tfIn "77", year "23" and code 7 give
                        // "A45772300007.xml". The 0000 format pads the code to four digits but
                        // keeps longer numbers whole.
                        fileNameSchetAct = $"A{tfOut}{tfIn}{year}{code:0000}.xml";
                    }
                    else
                    {
                        OMS_SCHET omsSchet = (OMS_SCHET)schet;
                        if (omsSchet.FILENAME.IsEmpty)
                            throw new Exception("Поле FILENAME содержит пустое значение!");
                        // For example, FILENAME "HM123.xml" gives "AHM123.xml" before
                        // GetOuterFilename is applied.
                        fileNameSchetAct = $"A{System.IO.Path.GetFileNameWithoutExtension(omsSchet.FILENAME.Value)}.xml";
                        fileNameSchetAct = GetOuterFilename((Guid)schet.PrimaryKey, fileNameSchetAct);
                    }

                    xmlFiles = GetSchetXmlFiles(schet, spName, "");
                }

                mainFile.Name = fileNameSchetAct;

                // A null or empty result adds nothing, so the package may hold only the main act
                // file.
                if (xmlFiles != null && xmlFiles.Count > 0)
                    addFiles.AddRange(xmlFiles);


                var schetFiles = new Dictionary<string, byte[]>();
                // Mode 1 is the act path; the sign path below uses mode 2.
                var repInfoList = ReportOnActionProcess.Run(schet, 1);

                // Dictionary.Add throws on a duplicate file name in both branches, so report names
                // must differ from each other and from the zip name.
                if (isZip)
                {
                    var fileSchetZip = new FileZip();
                    fileSchetZip.Files = addFiles;
                    fileSchetZip.Name = System.IO.Path.GetFileNameWithoutExtension(fileNameSchetAct) + "." + extension;

                    // Reports marked InArchive go inside the zip, and the others sit beside it as
                    // separate files.
                    foreach (ReportOnActionProcess.RepInfo repInfo in repInfoList)
                    {
                        if (repInfo.InArchive)
                        {
                            fileSchetZip.Files.Add(new File(repInfo.Name, repInfo.Content));
                        }
                        else
                        {
                            schetFiles.Add(repInfo.Name, repInfo.Content);
                        }
                    }
                    // The zip bytes are taken only after every archive report has been added to
                    // its file list.
                    schetFiles.Add(fileSchetZip.Name, fileSchetZip.GetContent());
                }

                else
                {
                    // Without zipping, only the act and XML files are returned, and the reports
                    // from repInfoList are not used.
                    foreach (File file in addFiles)
                        schetFiles.Add(file.Name, file.Content);
                }

                processOutput[process] = schetFiles;
            }
            else
            {
                if (process.Name == "SchetActSignProcesss" && process.Object is SCHET schet2)
                {
                    schet2.FetchAttributes.Add(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                    schet2.FetchAttributes.Add(new Path(SCHET.sipSchetMain, SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                    schet2.Fetch();

                    string actResult = (string)process.GetParameterValue("ActResult");

                    string spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXml");
                    // "CreateToSMO" switches to the SMO variant of the procedure, and any other
                    // value keeps the default.
                    if (actResult == "CreateToSMO")
                    {
                        spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetOmsXmlForSMO");
                    }

                    List<File> xmlFiles = SchetReestrProcessHandler.GetSchetXmlFiles(schet2, spName, "", true);
                    if (xmlFiles == null)
                    {
                        throw new ClientInformationException("Хранимая процедура " + spName + " вернула null или пустую строку вместо xml-документа.", "Формирование счёта с санкциями", MessageBoxIcon.Warning, null, null);
                    }
                    List<ReportOnActionProcess.RepInfo> repInfoList = ReportOnActionProcess.Run(schet2, 2);

                    var fileSchetZip = new FileZip();
                    fileSchetZip.Files = xmlFiles;
                    // The zip takes the first XML file's base name, so "HM123.xml" gives
                    // "HM123.zip".
                    fileSchetZip.Name = System.IO.Path.GetFileNameWithoutExtension(xmlFiles[0].Name) + ".zip";

                    // Only reports marked InArchive are included, and the rest are left out of
                    // this output.
                    foreach (ReportOnActionProcess.RepInfo repInfo in repInfoList)
                    {
                        if (repInfo.InArchive)
                        {
                            fileSchetZip.Files.Add(new File(repInfo.Name, repInfo.Content));
                        }
                    }
                    // Sets the zip name under a separate "FileName" key next to the bytes stored
                    // under the process key.
                    processOutput["FileName"] = fileSchetZip.Name;
                    processOutput[process] = fileSchetZip.GetContent();
                }
            }
        }

    }
}
