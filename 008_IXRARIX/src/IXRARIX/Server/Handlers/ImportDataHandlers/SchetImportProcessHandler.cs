/*
 * Base for the schet import handlers that makes their load history a SCHET_LOAD_HISTORY and fills
 * its schet-specific fields.
 */
using System;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Common;
using GEst.Common.Fields;

namespace IXRARIX.Server.Handlers.ImportDataHandlers;

internal abstract class SchetImportProcessHandler : ImportDataHandler
{
    #region Загрузка файла

    /// <summary>Подготовка LoadHistory записи</summary>
    internal override LOAD_HISTORY CreateLoadHistory(PROCESS_IMPORT_OBJECT pio, Apartment apartment = null)
    {
        SCHET_LOAD_HISTORY loadHistory = SCHET_LOAD_HISTORY.GetInstance(true, apartment);

        return loadHistory;
    }

    internal override void InitializeLoadHistory(LOAD_HISTORY loadHistory, PROCESS_IMPORT_OBJECT pio)
    {
        base.InitializeLoadHistory(loadHistory, pio);

        SCHET_LOAD_HISTORY schetLh = loadHistory as SCHET_LOAD_HISTORY;

        // Any other history type gets only the base initialization.
        if (schetLh != null)
        {
            schetLh.FileName.Value = pio.Filename.Value;
            // An explicit load type on the import object wins. Otherwise TempSchetImport imports
            // get 2 and all others 0, written to both the history and the import object so later
            // steps read the same value.
            if (!pio.LoadType.IsNull)
                schetLh.LoadType.Value = pio.LoadType.Value;
            else if (pio.ImportRecord.ProcessName.Value.Equals("TempSchetImport"))
            {
                schetLh.LoadType.Value = 2;
                pio.LoadType.Value = 2;
            }
            else
            {
                schetLh.LoadType.Value = 0;
                pio.LoadType.Value = 0;
            }
            schetLh.SchetTypeName.Value = DataLoadUtils.GetCertainSchetType(pio);

        }
    }

    #endregion
}
