/*
 * Deploys an import result on the client. The result goes through the base deployer, then its
 * object and files are read. The files are collected under distinct names. If afterAsync is true,
 * the object is opened in a form and the files are saved to disk. Otherwise both are returned as a
 * tuple.
 */
using GEst.Common;
using GEst.Processes;
using GEst.Processes.UI;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Client.Handlers.ImportResultDeployers
{
    public class EconomistClientModuleDeployer : BaseImportDataResultDeployer
    {
        /// <summary>
        /// Конструктор для DEPLOY_DECISION = Client
        /// </summary>
        public EconomistClientModuleDeployer(ImportDataDeployParams deployParams)
            : base(deployParams)
        {
        }

        public override object Deploy(object resultObject, bool afterAsync = true)
        {
            object result = null;
            // The base deployer always runs with afterAsync true, whatever the caller passed, and
            // its return value replaces the input.
            resultObject = base.Deploy(resultObject, true);

            QueueResult queueResult = (QueueResult)resultObject;
            BaseObject sourceObject = null;

            Dictionary<string, SingleResult> storageFiles = new Dictionary<string, SingleResult>();

            if (queueResult != null)
            {
                if (queueResult.obj != null)
                    sourceObject = (BaseObject)queueResult.obj;

                //сохранение файлов (если есть)
                foreach (var file in queueResult.Files)
                {
                    var path = file.Key;
                    if (storageFiles.ContainsKey(path))
                    {
                        string pathFileName   = Path.GetFileNameWithoutExtension(file.Key);
                        string pathExtension = Path.GetExtension(file.Key);

                        // The directory part is dropped, so "docs/a.pdf" becomes "a_<guid>.pdf".
                        path = $"{pathFileName}_{Guid.NewGuid()}{pathExtension}";
                    }

                    storageFiles.Add(path, file.Value);
                }
            }

            // This branch returns null, because its work is done through side effects.
            if (afterAsync)
            {
                if (sourceObject != null)
                {
                    OpenFormProcess.Run(sourceObject, false, "operator", this, null);
                }

                if (storageFiles.Count > 0)
                {
                    // Only Files is set on this new QueueResult.
                    Utils.SaveFilesOnDisk(new QueueResult {Files = storageFiles}, reloadMethodName: "ReloadSchetPath");
                }
            }
            else
            {
                result = (sourceObject, storageFiles); //кортеж
            }

            return result;
        }
    }
}
