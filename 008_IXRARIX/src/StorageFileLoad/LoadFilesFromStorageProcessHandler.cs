using System;
using System.Collections.Generic;
using System.IO;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server.Maintance;
using RaldaVia.Tools;
using IXRARIX.Entities;

namespace StorageFileLoad
{
    /// <summary>
    /// Moves each stored rights-protection file into its attachment document (content, hash and name), then
    /// deletes the stored copy and the record.
    /// </summary>
    class LoadFilesFromStorageProcessHandler : ProcessCore.ProcessHandlerBase
    {
        #region ProcessHandler

        /// <summary>
        /// Возвращает список доступных в данном обработчике процессов.
        /// </summary>
        /// <returns>Список <see cref="ProcessModel.ProcessDescriptor"/>.</returns>
        public override List<ProcessModel.ProcessDescriptor> GetProcesses()
        {
            List<ProcessModel.ProcessDescriptor> list = base.GetProcesses();
            list.Add(new ProcessModel.ProcessDescriptor("LoadFilesFromStorageProcess", null));
            return list;
        }

        /// <summary>
        /// Выполняет процесс <see cref="Process"/>, выполняемый по контексту 
        /// данного обработчика процессов, возвращает результат его выполнения в
        /// переданном на вход <see cref="ProcessOutput"/>.
        /// </summary>
        /// <param name="process">Выполняемый процесс.</param>
        /// <param name="processOutput">Результат выполнения процесса.</param>
        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "LoadFilesFromStorageProcess")
            {
				try
				{
					var query = new QueryModel.EntityQuery("IES.INSURED_RIGTH_PROTECT_FILE");
					var conditions = new ConditionGroup();

					// Selects only file records whose link to the insured rights-protection record
					// is not null.
					conditions.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(INSURED_RIGTH_PROTECT_FILE.sipInsuredRigthProtect), new ValueModel.ConstantValue((ValueModel.ConstantValue)null), true));
					query.Where = conditions;
					query.Configure(new AttributeList(ExpressionRoot.PathSegment.All));

					IEnumerable<Evaluation.EntityItem> filesLoad = query.GetData();

					foreach (INSURED_RIGTH_PROTECT_FILE file in filesLoad)
					{
						file.Attributes.Add(RaldaVia.Entities.FILE.sichSaveFileLocation); //тип хранения файла
						file.Attributes.Add(RaldaVia.Entities.FILE.sichFileNameForm); //получение формы имени файла
						file.Attributes.Add(RaldaVia.Entities.FILE.siaFolder); //папка файла
						file.Attributes.Add(RaldaVia.Entities.FILE.siaName); //имя файла
						
						file.RegisterFileChange(false); // правки не вносились
						
						byte[] fileBuf = file.GetFile(); //получение бинарика файла IES.INSURED_RIGTH_PROTECT_FILE

						// An empty or missing file body leaves the attachment unchanged, but the
						// stored file and record are still removed below.
						if (fileBuf != null && fileBuf.Length != 0)
						{
							IRP_ATTACHMENT_DOC loadfile = (IRP_ATTACHMENT_DOC) IRP_ATTACHMENT_DOC.NewReference(file.IRP_ATTACHMENT_DOC.GUID);
							
							// The MD5 hash of the content is stored on the attachment alongside
							// its new name.
							string md5_1 = GEst.MD5.GetMD5Hash(fileBuf);
							
							loadfile.Hash.Value = md5_1;
							loadfile.ContentB64.Value = Convert.ToBase64String(fileBuf);
							loadfile.Name.Value = Path.GetFileName(file.Name.ToString()); //даем новое имя файлу
										
							loadfile.RegisterChange(); //обновляем данные IRP_ATTACHMENT_DOC
						}
           			 
						// The stored file path is data-processing root, optional folder and save
						// location; a missing folder contributes an empty segment.
						string storedFilePath = Path.Combine(Kernel.VCServer.GetPathDataProcessing(), file.Folder.IsNull() ? string.Empty : file.Folder.ToString(), file.SaveFileLocation);
						if (File.Exists(storedFilePath))
							{
								File.Delete(storedFilePath);
							}
						// The record is deleted whether or not a file was present on disk.
						file.Delete();
					}
				}	
				catch(Exception e)
				{
					// Any failure stops the remaining files and is only logged, so records already
					// handled stay deleted.
					Kernel.VCServer.WriteMessageLog(e.Message, "LoadFilesFromStorageProcess", LogLevel.Error);
				}				
			}
		}

        #endregion
    }
}
