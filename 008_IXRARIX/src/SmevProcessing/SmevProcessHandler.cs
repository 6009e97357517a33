/*
 * Runs two named processes whose results come from stored procedures. The first passes the fields
 * of an insured person's rendering-list request to a procedure. The second turns a list of appeal
 * records into an XML string and sends it with order and application identifiers. GetProcesses
 * lists both names, and Execute dispatches on process.Name, casts process.Data to the matching
 * input type and reads a file name from a process parameter. Each branch opens its own connection,
 * runs the procedure as a reader and hands the first column of the first row to the output as a
 * string. Nothing is kept between calls.
 */
namespace SmevProcessing
{
	using System.Collections.Generic;
	using System.Data;
	using System.Xml;

	using RaldaVia.Common;
	using IES.SmevData;
	using StoredProcedures;

	internal class SmevProcessHandler : ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// The key is static and readonly, so every instance of the handler shares this one pair of
		/// strings.
		/// </summary>
		public static readonly HandlerKey Key = new HandlerKey("IES", "SMEV3ProcessHandler");

		public SmevProcessHandler()
		{
		}


		/// <summary>
		/// Returns a new list on each call; these names must match the string literals compared in
		/// Execute, or a listed process would do nothing there.
		/// </summary>
		public override List<ProcessModel.ProcessDescriptor> GetProcesses()
		{
			return new List<ProcessModel.ProcessDescriptor>
				{
					new ProcessModel.ProcessDescriptor("NameBill", null),
					new ProcessModel.ProcessDescriptor("NameFeedback", null)
				};
		}

		public override void Execute(Process process, ProcessOutput output)
		{
			// Dispatch is an exact, case-sensitive comparison; a name that matches neither branch
			// returns without touching the output.
			string n = process.Name;
			if (n == "NameBill")
			{
				// The cast throws InvalidCastException if the data is of another type; a null Data
				// passes the cast and fails on the first member access below.
				InputData d0 = (InputData)process.Data;

				// The command runs whatever name the dictionary returns for this key, not the
				// literal itself.
				var sql = SpReplaceDictionary.Instance.GetProcedureName("sp_GetBillForSMEV");
				// A non-string parameter value makes this cast throw; the value goes to the
				// procedure unchanged.
				var filename = (string)process.GetParameter("NameBillParam");


				// Connection, command and reader are each disposed by using blocks, so they close
				// even when the procedure throws.
				using (IDbConnection pconn = DataProvider.Current.CreateConnection())
				{
					pconn.Open();
					using (IDbCommand cmd = DataProvider.Current.CreateCommand())
					{
						cmd.CommandText = sql;
						cmd.Connection = pconn;
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandTimeout = DbSettings.CommandTimeout;

						// Parameters are bound by name, so these names must match the procedure's
						// own; values come straight from the request with no checks.
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("FamilyName", d0.InsuredRenderingListRequest.FamilyName));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("FirstName", d0.InsuredRenderingListRequest.FirstName));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("Patronymic", d0.InsuredRenderingListRequest.Patronymic));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("BirthDate", d0.InsuredRenderingListRequest.BirthDate));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("UnitedPolicyNumber", d0.InsuredRenderingListRequest.UnitedPolicyNumber));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("DateFrom", d0.InsuredRenderingListRequest.DateFrom));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("DateTo", d0.InsuredRenderingListRequest.DateTo));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("Filename", filename));


						using (IDataReader rdr = cmd.ExecuteReader())
						{
							// Only the first row is read; if the procedure returns no rows,
							// SetResult is never called, and the as-cast gives null when the
							// column holds a non-string value such as a database null.
							if (rdr.Read())
							{
								output.SetResult(process, rdr[0] as string);
							}
						}
					}
				}
			}
			else
			if (n == "NameFeedback")
			{
				// Same cast rule as the other branch: another data type throws here, null fails on
				// the next member access.
				InputDataFeedback data = (InputDataFeedback)process.Data;

				var sql = SpReplaceDictionary.Instance.GetProcedureName("sp_GetFeedbackForSMEV");

				//Получаем путь к выходному файлу
				var filename = (string)process.GetParameter("NameFeedbackParam");
				// There is no null check, so a null array throws at Length; an empty array gives a
				// root element with no children.
				var InsuredInfo = data.dataInsuredAppealInfo;

				XmlDocument doc = new XmlDocument();
				// The declaration belongs to doc, so it also appears at the start of the InnerXml
				// string passed to the procedure.
				var docNode = doc.CreateXmlDeclaration("1.0", "Windows-1251", null);
				doc.AppendChild(docNode);

				// Создание XML-документа
				XmlElement rootNode = doc.CreateElement(string.Empty, "root", string.Empty);
				doc.AppendChild(rootNode);
				// Adds one AppealInfo element per array entry, in array order, each holding
				// fourteen child elements in the fixed order written below.
				for(int i = 0; i < InsuredInfo.Length; i++)
                {
					InputDataFeedback.InputDataInsuredAppealInfo appeal = data.dataInsuredAppealInfo[i];
					XmlElement xEle_DataInsuredAppealInfo = doc.CreateElement("AppealInfo");
					rootNode.AppendChild(xEle_DataInsuredAppealInfo);

					XmlElement xEl_AppealNumber = doc.CreateElement("AppealNumber");
					// XmlText escapes characters such as < and & when the document is serialized,
					// so field values need no manual escaping.
					XmlText xEl_AppealNumber_t = doc.CreateTextNode(appeal.AppealNumber);
					xEl_AppealNumber.AppendChild(xEl_AppealNumber_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_AppealNumber);
					
					XmlElement xEl_AppealTopic = doc.CreateElement("AppealTopic");
					XmlText xEl_AppealTopic_t = doc.CreateTextNode(appeal.AppealTopic);
					xEl_AppealTopic.AppendChild(xEl_AppealTopic_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_AppealTopic);
					
					XmlElement xEl_AppealDetail = doc.CreateElement("AppealDetail");
					XmlText xEl_AppealDetail_t = doc.CreateTextNode(appeal.AppealDetail);
					xEl_AppealDetail.AppendChild(xEl_AppealDetail_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_AppealDetail);

					XmlElement xEl_DateRenderingFrom = doc.CreateElement("DateRenderingFrom");
					// Dates are written as a four-digit year, two-digit month and two-digit day
					// joined by dashes, and any time part is dropped.
					XmlText xEl_DateRenderingFrom_t = doc.CreateTextNode(appeal.DateRenderingFrom.ToString("yyyy-MM-dd"));
					xEl_DateRenderingFrom.AppendChild(xEl_DateRenderingFrom_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_DateRenderingFrom);


					XmlElement xEl_DateRenderingTo = doc.CreateElement("DateRenderingTo");
					XmlText xEl_DateRenderingTo_t = doc.CreateTextNode(appeal.DateRenderingTo.ToString("yyyy-MM-dd"));
					xEl_DateRenderingTo.AppendChild(xEl_DateRenderingTo_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_DateRenderingTo);

					XmlElement xEl_CareRegimen = doc.CreateElement("CareRegimen");
					XmlText xEl_CareRegimen_t = doc.CreateTextNode(appeal.CareRegimen);
					xEl_CareRegimen.AppendChild(xEl_CareRegimen_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_CareRegimen);

					XmlElement xEl_Name = doc.CreateElement("Name");
					XmlText xEl_empName_t = doc.CreateTextNode(appeal.Name);
					xEl_Name.AppendChild(xEl_empName_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_Name);

					XmlElement xEl_ClinicName = doc.CreateElement("ClinicName");
					XmlText xEl_ClinicName_t = doc.CreateTextNode(appeal.ClinicName);
					xEl_ClinicName.AppendChild(xEl_ClinicName_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_ClinicName);

					XmlElement xEle_RegionName = doc.CreateElement("RegionName");
					XmlText xEle_RegionName_t = doc.CreateTextNode(appeal.RegionName);
					xEle_RegionName.AppendChild(xEle_RegionName_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEle_RegionName);

					XmlElement xEle_RegionCode = doc.CreateElement("RegionCode");
					XmlText xEle_RegionCode_t = doc.CreateTextNode(appeal.RegionCode);
					xEle_RegionCode.AppendChild(xEle_RegionCode_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEle_RegionCode);

					XmlElement xEl_CareType = doc.CreateElement("CareType");
					XmlText xEl_CareType_t = doc.CreateTextNode(appeal.CareType);
					xEl_CareType.AppendChild(xEl_CareType_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_CareType);

					XmlElement xEl_ServicesSum = doc.CreateElement("MedServicesSum");
					// The sum is already a string and is written exactly as given, with no number
					// formatting applied.
					XmlText xEl_ServicesSum_t = doc.CreateTextNode(appeal.MedServicesSum);
					xEl_ServicesSum.AppendChild(xEl_ServicesSum_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_ServicesSum);

					XmlElement xEl_IdType = doc.CreateElement("MedServicesID");
					XmlText xEl_IdType_t = doc.CreateTextNode(appeal.MedServicesID);
					xEl_IdType.AppendChild(xEl_IdType_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_IdType);

					XmlElement xEl_TopicCode = doc.CreateElement("AppealTopicCode");
					XmlText xEl_TopicCode_t = doc.CreateTextNode(appeal.AppealTopicCode);
					xEl_TopicCode.AppendChild(xEl_TopicCode_t);
					xEle_DataInsuredAppealInfo.AppendChild(xEl_TopicCode);
				}	
				// The database is contacted only after the whole XML document is built, so an
				// exception while building it means the procedure is never called.
				using (IDbConnection pconn = DataProvider.Current.CreateConnection())
				{
					pconn.Open();
					using (IDbCommand cmd = DataProvider.Current.CreateCommand())
					{
						cmd.CommandText = sql;
						cmd.Connection = pconn;
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.CommandTimeout = DbSettings.CommandTimeout;

						//Добавляем параметры процедуре
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("OrderId", data.orderId));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("ApplicationID", data.ApplicationID));
						// InnerXml yields the whole document, declaration included, as one
						// unindented string.
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("xml", doc.InnerXml));
						cmd.Parameters.Add(DataProvider.Current.CreateParameter("Filename", filename));


						using (IDataReader rdr = cmd.ExecuteReader())
						{
							// As in the first branch, an empty result leaves the output unset for
							// this process.
							if (rdr.Read())
							{
								output.SetResult(process, rdr[0] as string);
							}
						}
					}
				}
			}
		}
	}
}
