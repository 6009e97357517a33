/*
 * Caches REPORT_NAME objects keyed by their ReportName and turns a template name into a report
 * file name. GetReportName looks up the template first by its full name, then by its name without
 * extension. It then reads the stored expression, fetches the attributes it needs on the given
 * object and evaluates it, removing characters not allowed in file names. A template found under
 * neither key is returned unchanged.
 */
using GEst.Common.Holders;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.IO;
using System.Linq;

namespace IXRARIX.Server
{
    public class ReportNameHolder : BaseObjectHolder<string, REPORT_NAME>
    {
        
        public ReportNameHolder() : base()
        {
            Description = "";
            storedEntity = "IES.REPORT_NAME";
            CurrentHolder = this;
        }

        protected override GEst.Expression.PathsCollection GetRequiredAttributes()
        {
            GEst.Expression.PathsCollection pc = base.GetRequiredAttributes();
            // Step.All loads every attribute of each cached REPORT_NAME, including Lexem.
            pc.Add(GEst.Expression.Step.All);
            return pc;
        }

        /// <summary>
        /// Преобразование BaseObject `а в ключ
        /// </summary>
        /// <param name="bo"></param>
        /// <returns></returns>
        protected override string GetHashKey(REPORT_NAME bo)
        {
            return bo.ReportName.Value;
        }

        public static ReportNameHolder CurrentHolder;

        /// <summary>
        /// Получение выражения для формирования имени отчета
        /// </summary>
        /// <param name="TemplName"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetReportName(string TemplName, GEst.Common.BaseObject obj)
        {
            AcquireReaderLock();
            try
            {
                // Example: for "Invoice.xlsx", an entry named "Invoice.xlsx" is used first;
                // failing that, an entry named "Invoice" is used.
                if (Holder.ContainsKey(TemplName) || Holder.ContainsKey(System.IO.Path.GetFileNameWithoutExtension(TemplName)))
                {
                    var key = Holder.ContainsKey(TemplName) ? TemplName : System.IO.Path.GetFileNameWithoutExtension(TemplName);
                    var instance = Holder[key];

                    GEst.Expression.Lexem lexem;
                    
                    lexem = (GEst.Expression.Lexem)XmlHRSerializer.ReadString(instance.Lexem.Value);
                    GEst.Expression.PathsCollection paths = new GEst.Expression.PathsCollection();
                    // Only the attributes the expression references are fetched on obj, and the
                    // expression is then evaluated against obj.
                    RaldaVia.Common.Utilities.CollectRequiredAttributes(lexem, paths);

                    obj.FetchAttributes = paths;
                    obj.Fetch(false);

                    string result = lexem.Evaluate(obj, null).ToString();
                    // Each invalid character is removed rather than replaced, so a result of "A/B"
                    // becomes "AB".
                    char[] badChars = System.IO.Path.GetInvalidFileNameChars();
                    foreach (char c in badChars)
                    { string c_ = c.ToString(); result = result.Replace(c_, string.Empty); }
                    return result;
                }
                else
                {
                    return TemplName;
                }
            }
            finally
            {
                ReleaseReaderLock();
            }

        }

    }
}
