/*
 * Builds the answer file for an expertise act: Prepare runs only for the
 * GenerateAnswerFromActProcess process on a SCHET_ACT. It takes the load history from the import
 * object parameter, or else from the act's bill. It then queries the act's item errors through the
 * mapping list, and xmlErrorFactory turns each row into an XmlErrorSchet. DataLoadUtils builds the
 * error document from them. With no document the result is a plain success. Otherwise the XML is
 * encoded, attached to the load history as an FLK document, a save process is queued, and a failed
 * QueueResult carries the file bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;
using Path = GEst.Expression.Path;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик процесса создания ответа от акта МЭК для ЛКК
    /// </summary>
    class GenerateAnswerFromActProcessHandler : BaseHandler
    {
        /// <summary>
        /// Ключ который регистрирует компонент
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", "GenerateAnswerFromActProcessHandler");

        /// <summary>
        /// Вернуть список ключей процессов данного компонента
        /// </summary>
        /// <returns>возвращает динамический список ключей процессов</returns>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Pairs the process name with "IES.SCHET_ACT"; Prepare checks the process name and the
            // object type again itself.
            return new List<ProcessKey> { new ProcessKey("GenerateAnswerFromActProcess", "IES.SCHET_ACT") };
        }

        /// <summary>
        /// Подготовка в транзакции
        /// </summary>
        /// <param name="process">процесс</param>
        /// <param name="processOutput">вывод процесса</param>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // For any other process name or object type, Prepare leaves processOutput untouched.
            if (process.Name == "GenerateAnswerFromActProcess" &&
                process.Object is SCHET_ACT act)
            {
                // Replaces any earlier fetch list so that one fetch loads the act → bill → load
                // history → file name path, which is the fallback file name later on.
                act.FetchAttributes = new PathsCollection(new Path(SCHET_ACT.sipSchet, SCHET.sipSchetLoadHistory,
                    SCHET_LOAD_HISTORY.siaFileName));
                act.Fetch();

                // An import object passed as a parameter takes precedence: its LoadHistory and
                // Filename are used instead of the act's bill.
                var imo = process.GetParameterValue("GenerateAnswerImportObjectParameter") as PROCESS_IMPORT_OBJECT;
                var lh = imo != null
                    ? imo.LoadHistory as SCHET_LOAD_HISTORY
                    : act.GetAttribute(new Path(SCHET_ACT.sipSchet, SCHET.sipSchetLoadHistory)) as
                        SCHET_LOAD_HISTORY;
                // The load history supplies the kernel id for every result below and receives the
                // FLK document, so nothing can go on without it.
                if (lh == null)
                {
                    throw new Exception("Не удалось получить объект с историей загрузки счёта");
                }

                // Получаем список ошибок всех счетов, которые нужно включить в ответ
                Criteria cra = new Criteria();
                // Restricts the errors to items of this act whose expertise type is 0 and whose
                // inclusion flag is true.
                cra.Add(new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetAct)
                    .Equality(new ConstOperand(act.SchetActID.Value)));
                cra.Add(new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sichExpertiseType)
                    .Equality(new ConstOperand(0)));
                cra.Add(new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct)
                    .Equality(new ConstOperand(true)));

                // Each pair joins a query expression to the attribute step it fills. The query
                // columns follow Item1 in this order, and xmlErrorFactory matches row[i] to the
                // i-th Item2, so both halves must stay aligned when the list is edited. SUMV,
                // N_ZAP and IDCASE are cast to decimal.
                var mapping = new List<(ILexem, Step)>()
                {
                    (new Path(ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode), new StepString("Code")),
                    (new Cast(new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.siaSUMV), DataType.Decimal),
                        new StepString("Value")),
                    (new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET),
                        new StepString("NSCHET")),
                    (new Cast(new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaN_ZAP), DataType.Decimal),
                        new StepString("N_ZAP")),
                    (new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.sipSchetZap, new StepAs("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.siaID_PAC),
                        new StepString("ID_PAC")),
                    (new Cast(new Path(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.siaIDCASE), DataType.Decimal),
                        new StepString("IDCASE")),
                    (new Path(ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaName),
                        new StepString("Message"))
                };
                // A missing parameter, or one that is not an IsolationLevel, falls back to
                // Snapshot.
                var isolationLevel = (process.GetParameterValue(
                    "GenerateAnswerIsolationLevelParameter") as IsolationLevel?) ?? IsolationLevel.Snapshot;


                var value = new QueryValue("IES.ACT_ITEM_ERROR", cra)
                {
                    Value = new LexemList(mapping.Select(m => m.Item1)),
                    IsolationLevel = isolationLevel
                };

                // The token is checked after every row, so cancelling the process stops the read
                // between rows and produces no output.
                using (ProcessTokenProvider ptp = new ProcessTokenProvider(process))
                {
                    // Получение списка ошибок для всех счетов, которые нужно включить в ответ
                    var listxmlErrorSchet = new List<XmlErrorSchet>();
                    using (var qvi = new QueryValueIterator(value, true))
                    {
                        foreach (XmlErrorSchet xm in qvi.Iterate((row) => xmlErrorFactory(row, mapping.Select((m) => m.Item2).ToArray())))
                        {
                            ptp.Token.ThrowIfCancellationRequested();
                            listxmlErrorSchet.Add(xm);
                        }
                    }

                    // For example, with an import object whose Filename is set, that name wins. If
                    // its Value is null, or there is no import object, the load history's fetched
                    // FileName is used.
                    var filename = imo?.Filename.Value ?? lh?.FileName.Value;
                    var loadErrors = DataLoadUtils.CreateErrFile(listxmlErrorSchet, filename);

                    // A null error document means nothing is saved or attached, and the result is
                    // a success for the load history's kernel id.
                    if (loadErrors == null)
                    {
                        processOutput[process] = new QueueResult(lh.KernelId) {Success = true};
                        return;
                    }

                    // The error file name is derived from the bill's data name, the source file
                    // name and the import object, which may be null here.
                    string ErrFilename = DataLoadUtils.GetFLKfileName(act.Schet.DataName, filename, imo);

                    byte[] loadErrorsXmlBytes;
                    using (var stream = new MemoryStream())
                    {
                        // ToArray is called only after the writer is disposed, so all of the
                        // flushed XML ends up in the bytes.
                        var settings = new XmlWriterSettings
                        {
                            Encoding = IesConst.Encoding.Windows1251,
                            Indent = true
                        };
                        using (var writer = XmlWriter.Create(stream, settings))
                        {
                            loadErrors.WriteTo(writer);
                        }
                        loadErrorsXmlBytes = stream.ToArray();
                    }

                    // A new FLK_DOCUMENT child is added to the load history's collection and
                    // filled with the error file's name and bytes.
                    var doc = (FLK_DOCUMENT) lh.FlkDocuments.AddNewChild();
                    Utils.CreateDocument(doc, ErrFilename, loadErrorsXmlBytes);

                    // The status codes are set before SaveProcess is queued, so the save stores
                    // them together with the new FLK document.
                    lh.LoadResult.Value = 2;
                    lh.FileLoadResult.Value = 1;
                    process.Add(SaveProcess.Create(lh));

                    // With no import object, or no unload parameters, an empty dictionary is used
                    // for the path part.
                    Dictionary<string, string> dopParams =
                        imo?.GetParameters<PROCESS_OBJECT_SCHET.UnloadParameters>()?.schet_data ??
                            new Dictionary<string, string>();
                    // The zip name is the error file name without its extension plus ".ZIP", e.g.
                    // "X.XML" gives "X.ZIP". The file map holds that single XML entry.
                    processOutput[process] = new QueueResult(lh.KernelId)
                    {
                        Success = false,
                        PartOfPath = DataLoadUtils.GetPartOfPathSchet(act.Schet.DataName, dopParams),
                        ZipName = System.IO.Path.GetFileNameWithoutExtension(ErrFilename) + ".ZIP",
                        Files = new Dictionary<string, SingleResult>()
                        {
                            [ErrFilename] = new SingleResult(loadErrorsXmlBytes)
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Фабрика для создания XmlError для ошибок МЭК
        /// </summary>
        /// <param name="row">строка таблицы</param>
        /// <param name="targets">массив аттрибутов</param>
        /// <returns>возвращает ошибку счёта</returns>
        private XmlErrorSchet xmlErrorFactory(object[] row, Step[] targets)
        {
            // Assigns row[i] to targets[i] for each position, so row must have at least as many
            // values as targets. It then sets the fixed element placement SUMV under Z_SL at depth
            // 1.
            var result = new XmlErrorSchet();
            for (int i = 0; i < targets.Length; i++)
            {
                result.AssignAttribute(targets[i], row[i]);
            }

            result.LocalName = "SUMV";
            result.BaseElement = "Z_SL";
            result.Depth = 1;
            return result;
        }
    }
}
