/*
 * Bulk-loads a list of files into the database through XMLConverter inside the process
 * transaction, then deletes the source files. Prepare must run before Execute because it marks the
 * process as needing a transaction, which Execute then takes from ServerProcessor. Conversion
 * errors are rethrown as a client-facing message, and in that case the files are not deleted.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using GEst.Common;
using GEst.Common.UI;
using GEst.Parsing;
using GEst.Processes;
using GEst.Server.Processing;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Tools;

// ReSharper disable once CheckNamespace
namespace IXRARIX.Server;
internal class BulkLoadFilesToDbProcessHandler : BaseHandler
{
    public static ComponentKey Key = new("IES", "BulkLoadFilesToDbProcessHandler");

    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = new List<ProcessKey>();
        // Registers only its own key and does not include the base handler's keys.
        processKeys.Add(new ProcessKey("BulkLoadFilesToDbProcess"));
        return processKeys;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        if (process.Object is List<FileToSQLItem>)
        {
            // Needed so that ServerProcessor.GetTransaction in Execute has a transaction to
            // return.
            process.NeedTransaction = true;
        }
    }

    public override void Execute(Process process, ProcessOutput processOutput)
    {
        if (process.Object is List<FileToSQLItem> files)
        {
            // The bulkDataName parameter sets SQLDbName and defaults to tempdb.
            if (!process.TryGetParameterValue("bulkDataName", out string bulkSchemeName))
            {
                bulkSchemeName = "tempdb";
            }

            // The bulkSchemeName parameter sets SQLSchemaName and defaults to dbo.
            if (!process.TryGetParameterValue("bulkSchemeName", out string bulkDatabaseName))
            {
                bulkDatabaseName = "dbo";
            }

            var transaction = ServerProcessor.GetTransaction(out _);
            // Always true, so existing tables are dropped and tables are created, because
            // DoNotCreateTables is its negation.
            var dropTables = true;

            // The cache folder is the directory of the first file, so the list must not be empty
            // or files[0] throws.
            var di = Path.GetDirectoryName(files[0]?.FilePath);

            var converterParams = new XMLConverterParam
            {
                IsBulkLoad = true,
                Transaction = transaction,
                DropExistingTables = dropTables,
                DoNotCreateTables = !dropTables,
                FilePaths = files,
                SQLDbName = bulkSchemeName.ToString(),
                SQLSchemaName = bulkDatabaseName,
                SqlDialect = Parser.CurrentDialect,
                CacheFileFolder = di,
                BulkCopyOptions = Microsoft.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints
            };

            var converter = new XMLConverter(converterParams);
            try
            {
                converter.Start();
            }
            catch (Exception ex)
            {
                // The client sees a short message, while the inner exception keeps the full text
                // of the original error.
                throw new ClientInformationException("Ошибка загрузки данных в БД: "+ex.Message, "Загрузка файлов", MessageBoxIcon.ErrorOnClient, new Exception(ex.ToString()));
            }
            // Reached only after converter.Start succeeds.
            foreach (var file in files)
            {
                System.IO.File.Delete(file.FilePath);
            }
        }
    }
}
