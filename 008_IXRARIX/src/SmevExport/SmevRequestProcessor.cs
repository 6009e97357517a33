/*
 * Answers a process request by running one of two stored procedures, chosen by the process name,
 * and writing the first column of the first returned row to the output. A "NameBill" process sends
 * the insured person's request fields and a file name. A "NameFeedback" process first turns its
 * list of appeals into an XML document and then sends that text with order and application
 * identifiers. Any other name returns without writing anything. Each branch creates its own
 * connection, command and reader and disposes them in reverse order of creation.
 */
namespace SmevExport
{
    internal class SmevRequestProcessor : ProcessHandlerBase
    {
        public override void ProcessRequest(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // The bill branch always returns, and a name that matches neither value returns too,
            // so only a "NameFeedback" process reaches the feedback code after the if block.
            string processName = AppServices.ProcessNames.GetName(process);
            if (AppServices.TextMatcher.Matches(processName, "NameBill"))
            {
                // The input is cast to the bill type; a non-null input of any other type throws
                // InvalidCastException here, before any database work.
                IXRARIX.SmevData.InputData billInput = (IXRARIX.SmevData.InputData)AppServices.ProcessInputs.GetInputData(process);
                // The procedure name is the schema from DatabaseNames.Schema combined with
                // sp_GetBillForSMEV.
                string billProcedure = AppServices.NameBuilder.Combine(DatabaseNames.Schema, "sp_GetBillForSMEV");
                // The NameBillParam process parameter becomes the procedure's Filename argument;
                // its value must be a string or null, or the cast throws.
                string billFileName = (string)AppServices.ProcessLookup.GetParameter(process, "NameBillParam");
                System.Data.IDbConnection billConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());
                try
                {
                    // Opening happens inside the try, so the connection is still disposed if
                    // opening fails.
                    AppServices.ConnectionOpener.Open(billConnection);
                    System.Data.IDbCommand billCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());
                    try
                    {
                        AppServices.CommandTextSetter.Set(billCommand, billProcedure);
                        AppServices.CommandConnectionSetter.Set(billCommand, billConnection);
                        AppServices.CommandTypeSetter.Set(billCommand, System.Data.CommandType.StoredProcedure);
                        AppServices.CommandTimeoutSetter.Set(billCommand, AppServices.DbSettings.GetCommandTimeout());
                        // Eight parameters are sent: seven fields of InsuredRenderingListRequest
                        // followed by Filename. Their names must match the procedure's parameters,
                        // and each one is built with a freshly fetched provider factory.
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "FamilyName", billInput.InsuredRenderingListRequest.FamilyName));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "FirstName", billInput.InsuredRenderingListRequest.FirstName));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "Patronymic", billInput.InsuredRenderingListRequest.Patronymic));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "BirthDate", billInput.InsuredRenderingListRequest.BirthDate));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "UnitedPolicyNumber", billInput.InsuredRenderingListRequest.UnitedPolicyNumber));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "DateFrom", billInput.InsuredRenderingListRequest.DateFrom));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "DateTo", billInput.InsuredRenderingListRequest.DateTo));
                        AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(billCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "Filename", billFileName));
                        System.Data.IDataReader billReader = AppServices.ReaderExecutor.Execute(billCommand);
                        try
                        {
                            // Only the first column of the first row is used. If the reader
                            // returns no row, nothing is written to output. A value that is not a
                            // string, such as DBNull, is written as null because of the as cast.
                            if (AppServices.ReaderStepper.Read(billReader))
                            {
                                AppServices.ResponseWriter.Write(output, process, AppServices.ReaderValues.GetValue(billReader, 0) as string);
                            }
                            // Returning inside the try still runs the finally blocks, which
                            // dispose the reader, then the command, then the connection. The
                            // return also keeps the bill branch from falling through into the
                            // feedback code.
                            return;
                        }
                        finally
                        {
                            if (billReader != null)
                            {
                                AppServices.Disposer.Dispose(billReader);
                            }
                        }
                    }
                    finally
                    {
                        if (billCommand != null)
                        {
                            AppServices.Disposer.Dispose(billCommand);
                        }
                    }
                }
                finally
                {
                    if (billConnection != null)
                    {
                        AppServices.Disposer.Dispose(billConnection);
                    }
                }
            }
            else
            {
                // Any process name other than the two handled ones ends here, leaving output
                // untouched.
                if (!AppServices.TextMatcher.Matches(processName, "NameFeedback"))
                {
                    return;
                }
            }

            // The cast follows the same rule as in the bill branch: a non-null input of another
            // type throws before the XML is built.
            IXRARIX.SmevData.InputDataFeedback feedbackInput = (IXRARIX.SmevData.InputDataFeedback)AppServices.ProcessInputs.GetInputData(process);
            string feedbackProcedure = AppServices.NameBuilder.Combine(DatabaseNames.Schema, "sp_GetFeedbackForSMEV");
            // The NameFeedbackParam process parameter becomes the procedure's Filename argument.
            string feedbackFileName = (string)AppServices.ProcessLookup.GetParameter(process, "NameFeedbackParam");
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // The declaration states version 1.0 and encoding Windows-1251 and has no standalone
            // attribute.
            System.Xml.XmlDeclaration declaration = AppServices.XmlDeclarationFactory.Create(document, "1.0", "Windows-1251", null);
            System.Xml.XmlElement documentElement = AppServices.XmlDocumentRoot.Get(document);
            // Nothing has been added to the document yet, so the declaration goes in first and the
            // root element appended next follows it.
            AppServices.XmlNodeInserter.InsertBefore(document, declaration, documentElement);
            // The element is created with an empty prefix and an empty namespace, so it is written
            // as a plain root element with no namespace.
            System.Xml.XmlElement root = AppServices.XmlQualifiedElementFactory.Create(document, string.Empty, "root", string.Empty);
            AppServices.XmlNodeAppender.Append(document, root);
            // The appeals array is fetched again on every condition check and every item read. An
            // empty array leaves root with no children, and that empty document is still sent to
            // the procedure.
            for (int index = 0; index < AppServices.FeedbackAppeals.Get(feedbackInput).Length; index++)
            {
                IXRARIX.SmevData.InputDataFeedback.InputDataInsuredAppealInfo appeal = AppServices.FeedbackAppeals.Get(feedbackInput)[index];
                // Each appeal becomes one AppealInfo element under root. It holds fourteen child
                // elements in a fixed order, and each child contains a single text node built from
                // one field of the appeal.
                System.Xml.XmlElement appealElement = AppServices.XmlElementFactory.Create(document, "AppealInfo");
                AppServices.XmlNodeAppender.Append(root, appealElement);
                System.Xml.XmlElement numberElement = AppServices.XmlElementFactory.Create(document, "AppealNumber");
                System.Xml.XmlText numberText = AppServices.XmlTextFactory.Create(document, appeal.AppealNumber);
                AppServices.XmlNodeAppender.Append(numberElement, numberText);
                AppServices.XmlNodeAppender.Append(appealElement, numberElement);
                System.Xml.XmlElement topicElement = AppServices.XmlElementFactory.Create(document, "AppealTopic");
                System.Xml.XmlText topicText = AppServices.XmlTextFactory.Create(document, appeal.AppealTopic);
                AppServices.XmlNodeAppender.Append(topicElement, topicText);
                AppServices.XmlNodeAppender.Append(appealElement, topicElement);
                System.Xml.XmlElement detailElement = AppServices.XmlElementFactory.Create(document, "AppealDetail");
                System.Xml.XmlText detailText = AppServices.XmlTextFactory.Create(document, appeal.AppealDetail);
                AppServices.XmlNodeAppender.Append(detailElement, detailText);
                AppServices.XmlNodeAppender.Append(appealElement, detailElement);
                System.Xml.XmlElement dateFromElement = AppServices.XmlElementFactory.Create(document, "DateRenderingFrom");
                // Both dates use the yyyy-MM-dd pattern, so a date on day 5 of month 3 is written
                // as its four-digit year followed by -03-05.
                System.Xml.XmlText dateFromText = AppServices.XmlTextFactory.Create(document, appeal.DateRenderingFrom.ToString("yyyy-MM-dd"));
                AppServices.XmlNodeAppender.Append(dateFromElement, dateFromText);
                AppServices.XmlNodeAppender.Append(appealElement, dateFromElement);
                System.Xml.XmlElement dateToElement = AppServices.XmlElementFactory.Create(document, "DateRenderingTo");
                System.Xml.XmlText dateToText = AppServices.XmlTextFactory.Create(document, appeal.DateRenderingTo.ToString("yyyy-MM-dd"));
                AppServices.XmlNodeAppender.Append(dateToElement, dateToText);
                AppServices.XmlNodeAppender.Append(appealElement, dateToElement);
                System.Xml.XmlElement regimenElement = AppServices.XmlElementFactory.Create(document, "CareRegimen");
                System.Xml.XmlText regimenText = AppServices.XmlTextFactory.Create(document, appeal.CareRegimen);
                AppServices.XmlNodeAppender.Append(regimenElement, regimenText);
                AppServices.XmlNodeAppender.Append(appealElement, regimenElement);
                System.Xml.XmlElement nameElement = AppServices.XmlElementFactory.Create(document, "Name");
                System.Xml.XmlText nameText = AppServices.XmlTextFactory.Create(document, appeal.Name);
                AppServices.XmlNodeAppender.Append(nameElement, nameText);
                AppServices.XmlNodeAppender.Append(appealElement, nameElement);
                System.Xml.XmlElement clinicElement = AppServices.XmlElementFactory.Create(document, "ClinicName");
                System.Xml.XmlText clinicText = AppServices.XmlTextFactory.Create(document, appeal.ClinicName);
                AppServices.XmlNodeAppender.Append(clinicElement, clinicText);
                AppServices.XmlNodeAppender.Append(appealElement, clinicElement);
                System.Xml.XmlElement regionNameElement = AppServices.XmlElementFactory.Create(document, "RegionName");
                System.Xml.XmlText regionNameText = AppServices.XmlTextFactory.Create(document, appeal.RegionName);
                AppServices.XmlNodeAppender.Append(regionNameElement, regionNameText);
                AppServices.XmlNodeAppender.Append(appealElement, regionNameElement);
                System.Xml.XmlElement regionCodeElement = AppServices.XmlElementFactory.Create(document, "RegionCode");
                System.Xml.XmlText regionCodeText = AppServices.XmlTextFactory.Create(document, appeal.RegionCode);
                AppServices.XmlNodeAppender.Append(regionCodeElement, regionCodeText);
                AppServices.XmlNodeAppender.Append(appealElement, regionCodeElement);
                System.Xml.XmlElement careTypeElement = AppServices.XmlElementFactory.Create(document, "CareType");
                System.Xml.XmlText careTypeText = AppServices.XmlTextFactory.Create(document, appeal.CareType);
                AppServices.XmlNodeAppender.Append(careTypeElement, careTypeText);
                AppServices.XmlNodeAppender.Append(appealElement, careTypeElement);
                System.Xml.XmlElement sumElement = AppServices.XmlElementFactory.Create(document, "MedServicesSum");
                // MedServicesSum, MedServicesID and the other fields are passed to the text
                // factory exactly as the appeal holds them, with no formatting of their own.
                System.Xml.XmlText sumText = AppServices.XmlTextFactory.Create(document, appeal.MedServicesSum);
                AppServices.XmlNodeAppender.Append(sumElement, sumText);
                AppServices.XmlNodeAppender.Append(appealElement, sumElement);
                System.Xml.XmlElement servicesIdElement = AppServices.XmlElementFactory.Create(document, "MedServicesID");
                System.Xml.XmlText servicesIdText = AppServices.XmlTextFactory.Create(document, appeal.MedServicesID);
                AppServices.XmlNodeAppender.Append(servicesIdElement, servicesIdText);
                AppServices.XmlNodeAppender.Append(appealElement, servicesIdElement);
                System.Xml.XmlElement topicCodeElement = AppServices.XmlElementFactory.Create(document, "AppealTopicCode");
                System.Xml.XmlText topicCodeText = AppServices.XmlTextFactory.Create(document, appeal.AppealTopicCode);
                AppServices.XmlNodeAppender.Append(topicCodeElement, topicCodeText);
                AppServices.XmlNodeAppender.Append(appealElement, topicCodeElement);
            }

            // The feedback procedure runs only after the whole XML document is built. It uses the
            // same connection, command and reader pattern as the bill branch, with its own
            // objects.
            System.Data.IDbConnection feedbackConnection = AppServices.ConnectionFactory.CreateConnection(AppServices.ProviderFactories.GetFactory());
            try
            {
                // Opening happens inside the try, so the connection is disposed even if opening
                // throws.
                AppServices.ConnectionOpener.Open(feedbackConnection);
                System.Data.IDbCommand feedbackCommand = AppServices.CommandFactory.CreateCommand(AppServices.ProviderFactories.GetFactory());
                try
                {
                    AppServices.CommandTextSetter.Set(feedbackCommand, feedbackProcedure);
                    AppServices.CommandConnectionSetter.Set(feedbackCommand, feedbackConnection);
                    AppServices.CommandTypeSetter.Set(feedbackCommand, System.Data.CommandType.StoredProcedure);
                    AppServices.CommandTimeoutSetter.Set(feedbackCommand, AppServices.DbSettings.GetCommandTimeout());
                    // Four parameters are sent: OrderId, ApplicationID, the whole document's XML
                    // text under the name xml, and Filename.
                    AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(feedbackCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "OrderId", feedbackInput.orderId));
                    AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(feedbackCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "ApplicationID", feedbackInput.ApplicationID));
                    AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(feedbackCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "xml", AppServices.XmlOuterXml.Get(document)));
                    AppServices.ParameterListAdder.Add(AppServices.CommandParameters.Get(feedbackCommand), AppServices.ParameterFactory.Create(AppServices.ProviderFactories.GetFactory(), "Filename", feedbackFileName));
                    System.Data.IDataReader feedbackReader = AppServices.ReaderExecutor.Execute(feedbackCommand);
                    try
                    {
                        // As in the bill branch, only the first column of the first row is
                        // written, a missing row writes nothing, and a value that is not a string
                        // is written as null.
                        if (AppServices.ReaderStepper.Read(feedbackReader))
                        {
                            AppServices.ResponseWriter.Write(output, process, AppServices.ReaderValues.GetValue(feedbackReader, 0) as string);
                        }
                        // The finally blocks still run after this return and dispose the reader,
                        // then the command, then the connection.
                        return;
                    }
                    finally
                    {
                        if (feedbackReader != null)
                        {
                            AppServices.Disposer.Dispose(feedbackReader);
                        }
                    }
                }
                finally
                {
                    if (feedbackCommand != null)
                    {
                        AppServices.Disposer.Dispose(feedbackCommand);
                    }
                }
            }
            finally
            {
                if (feedbackConnection != null)
                {
                    AppServices.Disposer.Dispose(feedbackConnection);
                }
            }
        }
    }
}
