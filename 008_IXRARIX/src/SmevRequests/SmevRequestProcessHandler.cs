/*
 * Answers two kinds of interagency requests by running stored procedures whose names start with
 * DbSchema.Prefix, and returns the first column of the first row as a string. For NameBill, the
 * person and period fields of the request are passed directly as procedure parameters. For
 * NameFeedback, the appeal list is first turned into an XML document, which goes to the procedure
 * as one text parameter. In both cases the file name comes from a process parameter, and no result
 * is set when the procedure returns no row. Any other process name does nothing.
 */
using System.Data;
using System.Xml;
using IES.SmevData;
using ProcessCore;
using RaldaVia.Common;

namespace SmevRequests
{
    /// <summary>
    /// Builds the answers to interagency bill and feedback requests from stored procedures.
    /// </summary>
    internal class SmevRequestProcessHandler : ProcessHandlerBase
    {
        public override void Process(Process process, ProcessOutput output)
        {
            string name = process.Name;
            if (name == "NameBill")
            {
                // This branch requires process.Data to hold an InputData, and the cast fails
                // otherwise.
                InputData input = (InputData)process.Data;
                string procedure = string.Concat(DbSchema.Prefix, "sp_GetBillForSMEV");
                string fileName = (string)process.GetParameter("NameBillParam");

                using (IDbConnection connection = Database.Provider.CreateConnection())
                {
                    connection.Open();
                    using (IDbCommand command = Database.Provider.CreateCommand())
                    {
                        command.CommandText = procedure;
                        command.Connection = connection;
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandTimeout = ServerSettings.CommandTimeout;
                        command.Parameters.Add(Database.Provider.CreateParameter("FamilyName", input.InsuredRenderingListRequest.FamilyName));
                        command.Parameters.Add(Database.Provider.CreateParameter("FirstName", input.InsuredRenderingListRequest.FirstName));
                        command.Parameters.Add(Database.Provider.CreateParameter("Patronymic", input.InsuredRenderingListRequest.Patronymic));
                        command.Parameters.Add(Database.Provider.CreateParameter("BirthDate", input.InsuredRenderingListRequest.BirthDate));
                        command.Parameters.Add(Database.Provider.CreateParameter("UnitedPolicyNumber", input.InsuredRenderingListRequest.UnitedPolicyNumber));
                        command.Parameters.Add(Database.Provider.CreateParameter("DateFrom", input.InsuredRenderingListRequest.DateFrom));
                        command.Parameters.Add(Database.Provider.CreateParameter("DateTo", input.InsuredRenderingListRequest.DateTo));
                        command.Parameters.Add(Database.Provider.CreateParameter("Filename", fileName));
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // A first column that is not a string, such as a database null,
                                // sets a null result.
                                output.SetResult(process, reader.GetValue(0) as string);
                            }
                            // Returning here ends the bill branch whether or not a row came back,
                            // so the feedback code below never runs for it.
                            return;
                        }
                    }
                }
            }

            if (name != "NameFeedback")
            {
                return;
            }

            // As in the bill branch, process.Data must be an InputDataFeedback.
            InputDataFeedback feedback = (InputDataFeedback)process.Data;
            string feedbackProcedure = string.Concat(DbSchema.Prefix, "sp_GetFeedbackForSMEV");
            string feedbackFileName = (string)process.GetParameter("NameFeedbackParam");

            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "Windows-1251", null);
            // The document is still empty here, so DocumentElement is null. InsertBefore therefore
            // appends the declaration as the first node, ahead of the root added next.
            XmlElement documentElement = document.DocumentElement;
            document.InsertBefore(declaration, documentElement);
            // The root element has no prefix and no namespace.
            XmlElement root = document.CreateElement(string.Empty, "root", string.Empty);
            document.AppendChild(root);

            // Each appeal becomes one AppealInfo element whose children come in a fixed order. An
            // empty appeal list leaves an empty root element.
            for (int i = 0; i < feedback.InsuredAppealInfo.Length; i++)
            {
                InputDataFeedback.InputDataInsuredAppealInfo info = feedback.InsuredAppealInfo[i];
                XmlElement appeal = document.CreateElement("AppealInfo");
                root.AppendChild(appeal);
                AppendTextElement(document, appeal, "AppealNumber", info.AppealNumber);
                AppendTextElement(document, appeal, "AppealTopic", info.AppealTopic);
                AppendTextElement(document, appeal, "AppealDetail", info.AppealDetail);
                // Day values are written as a four-digit year, a two-digit month and a two-digit
                // day joined by hyphens, with no time part.
                AppendTextElement(document, appeal, "DateRenderingFrom", info.DateRenderingFrom.ToString("yyyy-MM-dd"));
                AppendTextElement(document, appeal, "DateRenderingTo", info.DateRenderingTo.ToString("yyyy-MM-dd"));
                AppendTextElement(document, appeal, "CareRegimen", info.CareRegimen);
                AppendTextElement(document, appeal, "Name", info.Name);
                AppendTextElement(document, appeal, "ClinicName", info.ClinicName);
                AppendTextElement(document, appeal, "RegionName", info.RegionName);
                AppendTextElement(document, appeal, "RegionCode", info.RegionCode);
                AppendTextElement(document, appeal, "CareType", info.CareType);
                AppendTextElement(document, appeal, "MedServicesSum", info.MedServicesSum);
                AppendTextElement(document, appeal, "MedServicesID", info.MedServicesID);
                AppendTextElement(document, appeal, "AppealTopicCode", info.AppealTopicCode);
            }

            using (IDbConnection connection = Database.Provider.CreateConnection())
            {
                connection.Open();
                using (IDbCommand command = Database.Provider.CreateCommand())
                {
                    command.CommandText = feedbackProcedure;
                    command.Connection = connection;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = ServerSettings.CommandTimeout;
                    command.Parameters.Add(Database.Provider.CreateParameter("OrderId", feedback.orderId));
                    command.Parameters.Add(Database.Provider.CreateParameter("ApplicationID", feedback.ApplicationID));
                    // The whole document, declaration included, goes to the procedure as a single
                    // string.
                    command.Parameters.Add(Database.Provider.CreateParameter("xml", document.OuterXml));
                    command.Parameters.Add(Database.Provider.CreateParameter("Filename", feedbackFileName));
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // The same rule as in the bill branch applies: no row leaves the
                            // result unset, and a non-string first column gives null.
                            output.SetResult(process, reader.GetValue(0) as string);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a child element with no namespace that holds value as its only text node, placed
        /// after any children parent already has.
        /// </summary>
        private static void AppendTextElement(XmlDocument document, XmlElement parent, string name, string value)
        {
            XmlElement element = document.CreateElement(name);
            XmlText text = document.CreateTextNode(value);
            element.AppendChild(text);
            parent.AppendChild(element);
        }
    }
}
