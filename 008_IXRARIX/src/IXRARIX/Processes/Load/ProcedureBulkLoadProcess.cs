/*
 * Packs what a PostgreSQL bulk load needs into a Process named BulkLoadProcess: the bulk-copy
 * readers, Npgsql parameters, a status callback taking an int and a string, an outside transaction
 * and a cancellation token. Each value goes into the process data under one of the public key
 * constants, so any code reading the process must use the same constants. Create only builds the
 * process and sets SendOnServer; it does not run it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXRARIX.Server.Handlers.BulkLoad;
using Npgsql;
using RaldaVia.Common;

namespace IXRARIX.Processes.Load
{
    /// <summary>
    /// Процесс массовой загрузки
    /// </summary>
    public static class ProcedureBulkLoadProcess
    {
        /// <summary>
        /// Имя процесса
        /// </summary>
        public const string Name = "BulkLoadProcess";

        /// <summary>
        /// Data key for the status callback; the string value itself is the key, so it must not be
        /// changed on one side only.
        /// </summary>
        public const string StatusSenderParametr = "StatusSenderParametr";

        /// <summary>
        /// Data key for the IDbTransaction given to Create, which stores it without a check, so the
        /// stored value may be null.
        /// </summary>
        public const string ExternalForInsertsTransaction = "ExternalForInsertsTransaction";

        /// <summary>
        /// Название тега отмены операции в параметрах Process
        /// </summary>
        public const string CancellationToken = "CancellationToken";

        public const string DataReaderPostgreBulk = "DataReaderPostgreBulk";

        public const string NpgsqlParameters = "NpgsqlParameters";

        /// <summary>
        /// Lists and callback are stored by reference, so later changes by the caller to either
        /// list are seen by whoever reads the process data.
        /// </summary>
        public static Process Create(List<DataReaderPostgreBulkCopy> dataReaderPostgreBulk,
                                     List<NpgsqlParameter> npgsqlParameters,
                                     Action<int, string> statusSender, IDbTransaction externalTransaction, System.Threading.CancellationToken cancellationToken)
        {

            var process = new Process(Name);
            process.SetDataValue(DataReaderPostgreBulk, dataReaderPostgreBulk);
            process.SetDataValue(NpgsqlParameters, npgsqlParameters);
            process.SetDataValue(StatusSenderParametr, statusSender);
            process.SetDataValue(ExternalForInsertsTransaction, externalTransaction);
            process.SetDataValue(CancellationToken, cancellationToken);
            process.SendOnServer = true;
            return process;
        }
    }
}
