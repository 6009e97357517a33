/*
 * Imports a treasury payments spreadsheet. ImportPrepare rejects a file whose name is already
 * stored as IES.PAYMENT_TREASURE_FILE, saves the new file with its content, then reads columns 0,
 * 3, 4 and 6 of each row of the workbook's second sheet into four parallel lists. Starting four
 * rows below the heading "2.4. Выплаты в валюте Российской Федерации", each row becomes a
 * PAYMENT_TREASURE object tied to the saved file and queued as a save step on the import process.
 * Reading stops at the first row whose first column is empty. Any failure while reading deletes
 * the saved file and rethrows. On success the method returns false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions.BaseObject;
using ExcelDataReader;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
	class TreasuryPaymentsProcessHandler : ImportDataHandler
	{
		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> result = base.GetProcessKeys();
			result.Add(new ProcessKey(IXRARIX.Entities.ImportProcesses.TreasuryPayments.Name, PROCESS_IMPORT_OBJECT._Entity));
			return result;
		}

		internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh) {
			PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
			byte[] content = this.GetContent(pio);
            process.SetProcesStatus(5, "Проверка загружен ли был файл");
            Query query_check = new Query("IES.PAYMENT_TREASURE_FILE");
            Criteria criteria_check = new Criteria();
			// The duplicate check matches on file name only, so a different file with a name
			// already used is rejected as well.
			criteria_check.Add(new Criterion(FILE.siaName, new ConstOperand(pio.Filename.Value)));
            query_check.Condition = criteria_check;
            query_check.ReturnAttributes.Add(FILE.siaFileID);
            QueryResult result_check = query_check.Run();
            if (result_check.Count > 0)
            {
                throw new Exception("Ошибка => Файл документа казначейства был загружен ранее!");
            }
            process.SetProcesStatus(15, "Загрузка платёжного поручения из казначейства");
            PAYMENT_TREASURE_FILE file = (PAYMENT_TREASURE_FILE)BaseObject.GetInstance("IES.PAYMENT_TREASURE_FILE", true);
            file.Name.Value = pio.Filename.Value;
            file.SetContent(content);
            // The file is saved before the sheet is parsed, which is why the catch below has to
            // delete it.
            file.Save();
            List<object> rowPrymaries = new List<object>();
            List<object> rowDatePaymants = new List<object>();
            List<object> rowNumberTreasures = new List<object>();
            List<object> rowDateTreasures = new List<object>();
            try
            {
                using (MemoryStream fstream = new MemoryStream(content))
                {
                    using (IExcelDataReader excelReader = ExcelReaderFactory.CreateReader(fstream))
                    {
                        // Each result of an ExcelDataReader reader is a worksheet, so this skips
                        // the first sheet and only the second sheet's rows are read.
                        excelReader.NextResult();
                        while (excelReader.Read())
                        {
                            var row_primary = excelReader.GetValue(0);
                            rowPrymaries.Add(row_primary);
                            var row_datePaymant = excelReader.GetValue(3);
                            rowDatePaymants.Add(row_datePaymant);
                            var row_numberTreasure = excelReader.GetValue(4);
                            rowNumberTreasures.Add(row_numberTreasure);
                            var row_dateTreasure = excelReader.GetValue(6);
                            rowDateTreasures.Add(row_dateTreasure);
                        }
                    }
                }
                // The lists are indexed by row, so this index also indexes the other three lists.
                int fromRow_1 = rowPrymaries.FindIndex(i => i != null && i.ToString().Equals("2.4. Выплаты в валюте Российской Федерации"));
                // The offset skips the heading row and the three rows after it: a heading at index
                // 10 starts payments at index 14. If the heading is missing, FindIndex gives -1
                // and reading starts at index 3.
                fromRow_1 += 4;
                for (int i = fromRow_1; i < rowPrymaries.Count; i++)
                {
                    if (rowPrymaries[i] != null)
                    {
                        PAYMENT_TREASURE payment = (PAYMENT_TREASURE)BaseObject.GetInstance("IES.PAYMENT_TREASURE", true);
                        payment.NumberPayment.Value = rowPrymaries[i].ToString();
                        // A null date or number cell makes ToString throw, and an unparseable date
                        // makes DateTime.Parse throw; either goes to the catch, which removes the
                        // saved file.
                        payment.DatePayment.Value = DateTime.Parse(rowDatePaymants[i].ToString());
                        payment.NumberTreasure.Value = rowNumberTreasures[i].ToString();
                        payment.DateTreasure.Value = DateTime.Parse(rowDateTreasures[i].ToString());
                        payment.PaymentTreasureFile = file.GetTheSame<PAYMENT_TREASURE_FILE>((GEst.Expression.PathsCollection)null);
                        // Payments are not saved here; each is added to the import process as a
                        // SaveProcess child.
                        process.Add(SaveProcess.Create(payment));
                    }
                    else
                    {
                        // The first row with an empty first column ends the payment list, and all
                        // later rows are ignored.
                        break;
                    }
                }
            }
            catch
            {
                // A file that fails to load is not kept, so that the same file can be loaded again
                // past the check above.
                file.Delete();
                throw;
            }
            process.SetProcesStatus(100, "Готово...");
            return false;
        }
	}
}
