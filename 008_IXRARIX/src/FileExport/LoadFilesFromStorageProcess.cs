/*
 * Turns stored insured right-protection files into attachment documents on their owning records.
 * It runs only when the process is named LoadFilesFromStorageProcess, and queries file records
 * with a condition on sipInsuredRigthProtect against null. For each record it loads the content,
 * copies non-empty content as text into a new attachment on the owning record, deletes the
 * physical file from storage and removes the record. The attachment is saved before the disk file
 * and the record are removed, and any exception ends the run and is only logged.
 */
namespace FileExport
{
    internal class LoadFilesFromStorageProcess : ValidationCore.ProcessBase
    {
        public override void Run(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // For any other process name Run does nothing at all.
            if (BillingServices.StringUtil.AreEqual(BillingServices.ProcessInfo2.GetName(process), "LoadFilesFromStorageProcess"))
            {
                try
                {
                    var query = new Lexems.EntityQuery("IES.INSURED_RIGTH_PROTECT_FILE");
                    var condition = new ConditionGroup();
                    // The filter compares sipInsuredRigthProtect with a null constant; what the
                    // trailing true flag does is decided by the condition type.
                    BillingServices.CriteriaBuilder.Add(condition, new FieldCondition((PathSegment)new GEst.Expression.Path((FieldReference)IXRARIX.Entities.INSURED_RIGTH_PROTECT_FILE.sipInsuredRigthProtect), (PathSegment)new ConstantValue((ConstantValue)null), true));
                    ((ConditionHolder)query).Condition = condition;
                    // All columns are requested, so each entity arrives with the fields that the
                    // accessors below read.
                    BillingServices.ProcessInvoker.SetColumns(query, new ColumnSet((FieldReference)FieldReference.All));

                    System.Collections.Generic.IEnumerator<CalcContext> enumerator = BillingServices.QueryEnumerator.GetEnumerator(BillingServices.QueryFactory.Execute(query));
                    try
                    {
                        while (BillingServices.EnumeratorHelper.MoveNext(enumerator))
                        {
                            var file = (IXRARIX.Entities.INSURED_RIGTH_PROTECT_FILE)(object)enumerator.Current;
                            // These four fields are added to the entity's load list before the
                            // Load call, so they are fetched with it; the folder and name are read
                            // again when the attachment is named and the storage path is built.
                            BillingServices.ListAdder.Add(BillingServices.LoadList.Of(file), RaldaVia.Entities.FILE.sichSaveFileLocation);
                            BillingServices.ListAdder.Add(BillingServices.LoadList.Of(file), RaldaVia.Entities.FILE.sichFileNameForm);
                            BillingServices.ListAdder.Add(BillingServices.LoadList.Of(file), RaldaVia.Entities.FILE.siaFolder);
                            BillingServices.ListAdder.Add(BillingServices.LoadList.Of(file), RaldaVia.Entities.FILE.siaName);
                            BillingServices.EntityLoader.Load(file, false);
                            var data = BillingServices.FileContent.GetData(file);
                            // Null or zero-length content produces no attachment, but the file is
                            // still deleted and its record removed below.
                            if (data != null && data.Length != 0)
                            {
                                var doc = (IXRARIX.Entities.IRP_ATTACHMENT_DOC)(object)BillingServices.CollectionAdder.AddNew(BillingServices.CollectionAccessor.GetAttachments(BillingServices.RigthProtectAccessor.GetOwner(file)));
                                var text = BillingServices.BytesConverter.ToText(data);
                                BillingServices.PropertySetter.Set(BillingServices.AttachmentDocAccessor.Content(doc), text);
                                BillingServices.PropertySetter.Set(BillingServices.AttachmentDocAccessor.FileName(doc), BillingServices.FileNameHelper.Normalize(BillingServices.Stringifier.ToText(BillingServices.FileAccessor.GetName(file))));
                                BillingServices.EntityStore.Save(doc);
                            }
                            // A null folder becomes an empty segment: root R, no folder and stored
                            // name S combine R, the empty string and S.
                            string path = BillingServices.PathUtil.Combine(BillingServices.StorageSettings.GetRoot(), BillingServices.NullChecker.IsNull(BillingServices.FileAccessor.GetFolder(file)) ? string.Empty : BillingServices.Stringifier.ToText(BillingServices.FileAccessor.GetFolder(file)), BillingServices.StoredFileAccessor.GetStoredName(file));
                            // The delete runs only if the file is on disk, while the record is
                            // removed either way.
                            if (BillingServices.FileChecker.Exists(path))
                            {
                                BillingServices.FileRemover.Delete(path);
                            }
                            BillingServices.EntityStore.Remove(file);
                        }
                    }
                    finally
                    {
                        // Running this in finally releases the query enumerator even when one file
                        // throws partway through the loop.
                        if (enumerator != null)
                        {
                            BillingServices.QueryDisposer.Dispose(enumerator);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The catch sits outside the loop, so one failing file stops all later ones,
                    // while earlier files stay processed.
                    BillingServices.Logger.Write(BillingServices.CodeFormatter.FormatException(ex), "LoadFilesFromStorageProcess", RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
        }
    }
}
