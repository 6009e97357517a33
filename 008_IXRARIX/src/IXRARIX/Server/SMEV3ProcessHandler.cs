/*
 * Handles two processes, NameBill and NameFeedback, that each call a stored procedure and store
 * the first column of its first row, as a string, in the process output. NameBill passes the
 * insured person's name, birth date, policy number and date range from the request object straight
 * through as procedure parameters. NameFeedback first serialises its InsuredAppealList into an XML
 * document and passes that text together with the order and application ids. Both resolve the real
 * procedure name through SPReplaceHolder, take a file name from a process parameter, and add an
 * InputOutput xmlText parameter on the POSTGRE dialect. Prepare only asks for a transaction, and
 * Execute does the work.
 */
using GEst;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.SmevData;
using Microsoft.AspNetCore.Http;
using Npgsql;
using System.Collections;
using System.Data;
using System.Xml;
using RaldaVia.Common;
using static Npgsql.PostgresTypes.PostgresCompositeType;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Serves SMEV bill and feedback requests through stored procedures, with one branch per
    /// process name.
    /// </summary>
    internal class SMEV3ProcessHandler : BaseHandler
    {
     
        /// <summary>
        /// The key combines the module name with the class name, so renaming the class changes the
        /// key.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IXRARIX", nameof(SMEV3ProcessHandler));

        /// <summary>
        /// Neither process key is bound to an entity type, so the handler is matched by process
        /// name alone.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = new List<ProcessKey>();

            result.Add(new ProcessKey("NameBill"));
            result.Add(new ProcessKey("NameFeedback"));

            return result;
        }

        /// <summary>
        /// Both processes ask for a transaction, so the procedure calls in Execute run inside one.
        /// Other names are left untouched.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "NameBill":
                    process.NeedTransaction = true;
                    break;
                case "NameFeedback":
                    process.NeedTransaction = true;
                    break;
            }
        }

        /// <summary>
        /// Any process name other than the two handled here does nothing and leaves processOutput
        /// unset.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "NameBill":
                    
                    {
                        // The process object must be an InputData. Any other type makes this cast
                        // throw before the database is touched.
                        var inputData = (InputData)process.Object;

                        // Maps the logical name sp_GetBillForSMEV to the procedure name that is
                        // actually executed.
                        var spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetBillForSMEV");

                        // The NameBillParam value is forwarded to the procedure as Filename. A
                        // non-string value makes the cast throw.
                        var filename = (string)process.GetParameterValue("NameBillParam");

                        // The Hashtable keys are the parameter names handed to the procedure call,
                        // and each request field is passed exactly as the request holds it.
                        Hashtable parameters = new Hashtable();
                        parameters.Add("FamilyName", inputData.InsuredRenderingListRequest.FamilyName);
                        parameters.Add("FirstName", inputData.InsuredRenderingListRequest.FirstName);
                        parameters.Add("Patronymic", inputData.InsuredRenderingListRequest.Patronymic);
                        parameters.Add("BirthDate", inputData.InsuredRenderingListRequest.BirthDate);
                        parameters.Add("UnitedPolicyNumber", inputData.InsuredRenderingListRequest.UnitedPolicyNumber);
                        parameters.Add("DateFrom", inputData.InsuredRenderingListRequest.DateFrom);
                        parameters.Add("DateTo", inputData.InsuredRenderingListRequest.DateTo);
                        parameters.Add("Filename", filename);

                        
                        // Only the POSTGRE dialect gets the extra parameter. Any other dialect
                        // sends just the eight values above.
                        switch (GEst.Server.Configuration.SqlDialect)
                        {
                            case "POSTGRE":
                                // xmlText starts as DBNull and is InputOutput, so the procedure
                                // receives a null slot it may fill. The result stored below still
                                // comes from the reader, not from this parameter.
                                var xmlParam = new NpgsqlParameter("xmlText", NpgsqlTypes.NpgsqlDbType.Text)
                                {
                                    Direction = ParameterDirection.InputOutput,
                                    IsNullable = true,
                                    Value = DBNull.Value,

                                };
                                parameters.Add("xmlText", xmlParam);
                                break;

                        
                        }

                        // Exactly one result handler is registered. It writes through the captured
                        // process and processOutput, not through its own p and po arguments.
                        var procedureExecProcess = ExecStoredProcedureProcess.Create(spName, null, parameters, new ExecStoredProcedureProcess.ResultHandler[] { new ExecStoredProcedureProcess.ResultHandler(

                        delegate (RaldaVia.Common.Process p, ProcessOutput po, IDataReader reader)
                        {
                            // With no rows the output stays unset. A first column that is not a
                            // string is stored as null because of the as cast.
                            if (reader.Read())
                            {
                                processOutput[process] = reader.GetValue(0) as string;
                            }

                            // Only the first row is read, and any further rows are left untouched
                            // by this handler.
                            return ExecStoredProcedureProcess.Next.Nothing;
                        }
                        ) });

                        procedureExecProcess.Run();
                        break;
                    }
                case "NameFeedback":
                    {

                        // The process object must be an InputDataFeedback, or the cast throws.
                        var inputData = (InputDataFeedback)process.Object; // Get Feedback Data

                        var spName = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetFeedbackForSMEV");

                        // NameFeedbackParam is forwarded to the procedure as Filename, just as
                        // NameBillParam is in the bill branch.
                        var filename = (string)process.GetParameterValue("NameFeedbackParam");

                        XmlDocument document = new XmlDocument();
                        XmlDeclaration xmldecl;
                        // The declaration only names Windows-1251. The document is later passed as
                        // the OuterXml string, so no encoding is applied here.
                        xmldecl = document.CreateXmlDeclaration("1.0", "Windows-1251", null);
                        // The document is still empty, so root is null and InsertBefore with a
                        // null reference node appends the declaration as the first node.
                        XmlElement? root = document.DocumentElement;
                        document.InsertBefore(xmldecl, root);

                        // A single element named root holds one AppealInfo per record.
                        XmlElement? element1 = document.CreateElement(string.Empty, "root", string.Empty);
                        document.AppendChild(element1);

                        // An empty list still produces the declaration and an empty root element.
                        // A null list throws at Length.
                        for (int i = 0; i < inputData.InsuredAppealList.Length; i++)
                        {
                            var record = inputData.InsuredAppealList[i];
                            
                            // Each record becomes one AppealInfo with fourteen children, appended
                            // in the fixed order below.
                            XmlElement? elementAppealInfo = document.CreateElement("AppealInfo");
                            element1.AppendChild(elementAppealInfo);

                            //AppealNumber
                            XmlElement? elementNumber = document.CreateElement("AppealNumber");
                            // Text nodes are escaped when serialised, so values containing < or &
                            // still give well-formed XML.
                            XmlText textAppealNumber = document.CreateTextNode(record.AppealNumber);
                            elementNumber.AppendChild(textAppealNumber);
                            elementAppealInfo.AppendChild(elementNumber);
                            //AppealTopic
                            XmlElement? elementAppealTopic = document.CreateElement("AppealTopic");
                            XmlText textAppealTopic = document.CreateTextNode(record.AppealTopic);
                            elementAppealTopic.AppendChild(textAppealTopic);
                            elementAppealInfo.AppendChild(elementAppealTopic);
                            //AppealDetail
                            XmlElement? elementAppealDetail = document.CreateElement("AppealDetail");
                            XmlText textAppealDetail = document.CreateTextNode(record.AppealDetail);
                            elementAppealDetail.AppendChild(textAppealDetail);
                            elementAppealInfo.AppendChild(elementAppealDetail);
                            //DateRenderingFrom
                            XmlElement? elementDateRenderingFrom = document.CreateElement("DateRenderingFrom");
                            // The pattern yyyy-MM-dd zero-pads month and day, so day 5 of month 3
                            // is written as yyyy-03-05, and any time of day is dropped.
                            XmlText textDateRenderingFrom = document.CreateTextNode(record.DateRenderingFrom.ToString("yyyy-MM-dd"));
                            elementDateRenderingFrom.AppendChild(textDateRenderingFrom);
                            elementAppealInfo.AppendChild(elementDateRenderingFrom);
                            //DateRenderingTo
                            XmlElement? elementDateRenderingTo = document.CreateElement("DateRenderingTo");
                            // DateRenderingTo uses the same date-only pattern as
                            // DateRenderingFrom.
                            XmlText textDateRenderingTo = document.CreateTextNode(record.DateRenderingTo.ToString("yyyy-MM-dd"));
                            elementDateRenderingTo.AppendChild(textDateRenderingTo);
                            elementAppealInfo.AppendChild(elementDateRenderingTo);
                            //CareRegimen
                            XmlElement? elementCareRegimen = document.CreateElement("CareRegimen");
                            XmlText textCareRegimen = document.CreateTextNode(record.CareRegimen);
                            elementCareRegimen.AppendChild(textCareRegimen);
                            elementAppealInfo.AppendChild(elementCareRegimen);
                            //Name
                            XmlElement? elementName = document.CreateElement("Name");
                            XmlText textName = document.CreateTextNode(record.Name);
                            elementName.AppendChild(textName);
                            elementAppealInfo.AppendChild(elementName);
                            //ClinicName
                            XmlElement? elementClinicName = document.CreateElement("ClinicName");
                            XmlText textClinicName = document.CreateTextNode(record.ClinicName);
                            elementClinicName.AppendChild(textClinicName);
                            elementAppealInfo.AppendChild(elementClinicName);
                            //RegionName
                            XmlElement? elementRegionName = document.CreateElement("RegionName");
                            XmlText textRegionName = document.CreateTextNode(record.RegionName);
                            elementRegionName.AppendChild(textRegionName);
                            elementAppealInfo.AppendChild(elementRegionName);
                            //RegionCode
                            XmlElement? elementRegionCode = document.CreateElement("RegionCode");
                            XmlText textRegionCode = document.CreateTextNode(record.RegionCode);
                            elementRegionCode.AppendChild(textRegionCode);
                            elementAppealInfo.AppendChild(elementRegionCode);
                            //CareType
                            XmlElement? elementCareType = document.CreateElement("CareType");
                            XmlText textCareType = document.CreateTextNode(record.CareType);
                            elementCareType.AppendChild(textCareType);
                            elementAppealInfo.AppendChild(elementCareType);
                            //MedServicesSum
                            XmlElement? elementMedServicesSum = document.CreateElement("MedServicesSum");
                            // MedServicesSum is written exactly as the record's string holds it,
                            // with no number formatting applied.
                            XmlText textMedServicesSum = document.CreateTextNode(record.MedServicesSum);
                            elementMedServicesSum.AppendChild(textMedServicesSum);
                            elementAppealInfo.AppendChild(elementMedServicesSum);
                            //MedServicesID
                            XmlElement? elementMedServicesID = document.CreateElement("MedServicesID");
                            XmlText textMedServicesID = document.CreateTextNode(record.MedServicesID);
                            elementMedServicesID.AppendChild(textMedServicesID);
                            elementAppealInfo.AppendChild(elementMedServicesID);
                            //AppealTopicCode
                            XmlElement? elementAppealTopicCode = document.CreateElement("AppealTopicCode");
                            XmlText textAppealTopicCode = document.CreateTextNode(record.AppealTopicCode);
                            elementAppealTopicCode.AppendChild(textAppealTopicCode);
                            elementAppealInfo.AppendChild(elementAppealTopicCode);
                        }

                        // The whole appeal list travels as a single xml string parameter rather
                        // than as one procedure call per record.
                        Hashtable parameters = new Hashtable();
                        parameters.Add("OrderId", inputData.orderId);
                        parameters.Add("ApplicationID", inputData.ApplicationID);
                        // OuterXml gives the declaration and the tree as one string with no added
                        // indentation.
                        parameters.Add("xml", document.OuterXml);
                        parameters.Add("Filename", filename);


                        // As in the bill branch, only the POSTGRE dialect gets the extra xmlText
                        // parameter.
                        switch (GEst.Server.Configuration.SqlDialect)
                        {
                            case "POSTGRE":
                                // This null InputOutput xmlText mirrors the bill branch, and the
                                // result is again read from the reader.
                                var xmlParam = new NpgsqlParameter("xmlText", NpgsqlTypes.NpgsqlDbType.Text)
                                {
                                    Direction = ParameterDirection.InputOutput,
                                    IsNullable = true,
                                    Value = DBNull.Value,

                                };
                                parameters.Add("xmlText", xmlParam);
                                break;


                        }

                        // The result handler matches the bill branch and writes through the
                        // captured process.
                        var procedureExecProcess = ExecStoredProcedureProcess.Create(spName, null, parameters, new ExecStoredProcedureProcess.ResultHandler[] { new ExecStoredProcedureProcess.ResultHandler(

                        delegate (RaldaVia.Common.Process p, ProcessOutput po, IDataReader reader)
                        {
                            // With no rows the output stays unset. A first column that is not a
                            // string is stored as null.
                            if (reader.Read())
                            {
                                processOutput[process] = reader.GetValue(0) as string;
                            }

                            return ExecStoredProcedureProcess.Next.Nothing;
                        }
                        ) });

                        procedureExecProcess.Run();
                        break;
                    }
            }
        }
    }
}
