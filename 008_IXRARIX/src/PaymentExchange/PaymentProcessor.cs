/*
 * Runs payment export and conversion processes. Execute picks a branch by process name and
 * parameter type, loads the related entities it needs through LoadOptions and Refresh, and calls a
 * stored procedure. It then re-indents each XML text the procedure returns and adds a file name
 * and Windows-1251 bytes to the ProcessOutput. Export file names are built from payer and
 * recipient Oids, the year and a free auto number. CreateFomsPayment builds and saves a
 * FomsPayment for one Payment, and BuildPaymentData finds or creates its requisites record. Each
 * territorial fund lookup takes the first item of the TerritorialFund reference cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia.Common;

namespace PaymentExchange
{
	/// <summary>
	/// Handler whose single Execute entry point serves five named processes; the class keeps no
	/// state of its own between calls.
	/// </summary>
	internal sealed class PaymentProcessor : ProcessHandler
	{
		/// <summary>
		/// Tests the process name against each branch in turn, and a branch that matches returns
		/// after filling output. A name that matches no branch, or a parameter of the wrong type,
		/// leaves output untouched. Several branches add two entries: a "ParamName" file name and
		/// the content keyed by the process itself.
		/// </summary>
		public override void Execute(Process process, ProcessOutput output)
		{
			if (process.Name == "PaymentOrderXmlProcess" && process.Parameter[ 0 ] is Bill)
			{
				MedicalActResultTypes.AccountEntity account = (MedicalActResultTypes.AccountEntity)process.Parameter[ 0 ];

				// A fresh MessageList drops any load options set earlier, so Refresh fetches only
				// the payment-order path included next.
				account.LoadOptions = new MessageList();
				account.LoadOptions.Include(new ConditionGroup(new Condition[ ] { MedicalActResultTypes.AccountEntity.PaymentID, PaymentOrder.PaymentOrderID }));
				account.Refresh();

				using (IDbCommand command = DbProvider.Current.CreateCommand())
				using (IDbConnection connection = DbProvider.Current.CreateConnection())
				{
					connection.Open();
					command.Connection = connection;
					command.CommandType = CommandType.StoredProcedure;
					command.CommandTimeout = ServerSettings.CommandTimeout;
					command.CommandText = "sp_GetSchetPaymentXml";
					command.Parameters.Add(DbProvider.Current.CreateParameter("SchetID", account.Id));
					using (IDataReader reader = (IDataReader)DbExecutor.Execute(command, ReaderBehavior.Default, ServerContext.Current, null))
					{
						// Each row holds one XML text, and every row adds another name and content
						// pair to output.
						while (reader.Read())
						{
							string text = (string)reader.GetValue(0);
							XmlDocument xmlDoc = new XmlDocument();
							using (StringReader sr = new StringReader(text))
							{
								xmlDoc.Load(sr);
								StringBuilder sb = new StringBuilder();
								// Parsing and writing back through an indenting XmlWriter turns
								// the procedure's text into indented XML; malformed text makes
								// Load throw before anything is added.
								using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true })) { xmlDoc.WriteTo(writer); }
								// The name is "Z" plus the source file name without its extension,
								// so a source file "ABC.xml" gives "ZABC.XML".
								output.Add("ParamName", String.Format("Z{0}.XML", Path.GetFileNameWithoutExtension(Convert.ToString(account.SourceFile.FileName))));
								output.Add(process, Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString()));
							}
						}
					}
				}
				return;
			}

			if (process.Name == "UnLoadFomsPaymentProcess" && process.Parameter[ 0 ] is FomsPayment)
			{
				FomsPayment paymentLib = (FomsPayment)process.Parameter[ 0 ];

				paymentLib.LoadOptions = new MessageList(new ConditionGroup(new Condition[ ] { FomsPayment.PaymentsMember, Payment.AccountMember }));
				paymentLib.LoadOptions.Include(FomsPayment.DirectionMember);
				paymentLib.Refresh();

				// With no payments there is no bill to take Oids from, so the branch outputs null
				// for the process and stops.
				if (paymentLib.Payments.Count == 0)
				{
					output.Add(process, null);
					return;
				}
				InsuranceSource.TerritorialFund fund = ((RecordCacheBase<string, InsuranceSource.TerritorialFund>)ReferenceCaches.EmptyCast).GetItems()[ 0 ];
				Payment firstPayment = paymentLib.Payments[ 0 ];

				String payerOid = String.Empty;
				String recipientOid = String.Empty;
				Bill bill = (Bill)firstPayment.Account;
				// These Include calls add to the options already on the bill rather than replacing
				// them, so Refresh also loads the Lpu and Smo Oids read below.
				bill.LoadOptions.Include(new ConditionGroup(new Condition[ ] { Bill.LpuMember, Column.OidMember }));
				bill.LoadOptions.Include(new ConditionGroup(new Condition[ ] { Bill.SmoMember, Column.OidMember }));
				bill.Refresh();

				// Direction 0 makes the bill's Lpu the recipient and the fund the payer; any other
				// value makes the fund the recipient and the bill's Smo the payer.
				// CreateFomsPayment sets these same values.
				if (Convert.ToInt32(paymentLib.Direction) == 0)
				{
					recipientOid = Convert.ToString(bill.Lpu.Oid);
					payerOid = Convert.ToString(fund.Record.Organization.Oid);
				}
				else
				{
					recipientOid = Convert.ToString(fund.Record.Organization.Oid);
					payerOid = Convert.ToString(bill.Smo.Oid);
				}

				// The name is "PL", payer Oid, recipient Oid, the current year passed through
				// FormatStringTo(2), and a free number left-padded with zeros to four digits. For
				// example, free number 37 becomes "0037", while 12345 stays five digits because
				// PadLeft never truncates. Each call takes a new number.
				String oidForFile = "PL" + payerOid + recipientOid + DateTime.Now.Year.ToString().FormatStringTo(2) + AutoNumbers.GetFreeNumber("IES.FOMS_PAYMENT", "FomsPaymentNumber").ToString().PadLeft(4, '0');

				using (IDbCommand command = DbProvider.Current.CreateCommand())
				using (IDbConnection connection = DbProvider.Current.CreateConnection())
				{
					connection.Open();
					command.Connection = connection;
					command.CommandType = CommandType.StoredProcedure;
					command.CommandTimeout = ServerSettings.CommandTimeout;
					command.CommandText = "sp_GetFomsPayment";
					command.Parameters.Add(DbProvider.Current.CreateParameter("PaymentID", paymentLib.Id));
					command.Parameters.Add(DbProvider.Current.CreateParameter("FileName", oidForFile));
					using (IDataReader reader = (IDataReader)DbExecutor.Execute(command, ReaderBehavior.Default, ServerContext.Current, null))
					{
						while (reader.Read())
						{
							Encoding encoding = Encoding.GetEncoding(1251);
							string s = (string)reader.GetValue(0);

							// The raw text is saved as a PaymentFile linked to the FomsPayment
							// before the XML is parsed, so a row that later fails to parse is
							// still stored.
							PaymentFile paymentFile = (PaymentFile)EntityLibrary.Resources.Create("IES.PAYMENT_FILE", true);
							paymentFile.FileName = oidForFile;
							paymentFile.FileBody = encoding.GetBytes(s);
							paymentFile.Kind = 1;
							paymentFile.Part = 1;
							paymentFile.FomsPayment = paymentLib;
							paymentFile.Save();

							XmlDocument xmlDoc = new XmlDocument();
							using (StringReader sr = new StringReader(s))
							{
								xmlDoc.Load(sr);
								var strBuilder = new System.Text.StringBuilder();
								using (XmlWriter writer = XmlWriter.Create(strBuilder, new XmlWriterSettings { Indent = true })) { xmlDoc.WriteTo(writer); }

								FileSet fileSet = new FileSet();
								ExportFile exportFile = new ExportFile();
								// The re-indented XML is named "<name>.XML" inside the packed
								// FileSet, and the package is reported as "<name>.OMS".
								exportFile.Name = oidForFile + ".XML";
								exportFile.Content = Encoding.GetEncoding("Windows-1251").GetBytes(strBuilder.ToString());
								fileSet.Files.Add(exportFile);
								// Path.GetFileNameWithoutExtension leaves a dotless name
								// unchanged; if an Oid contained a dot, the text after the last
								// dot would be dropped.
								output.Add("ParamName", String.Format("{0}.OMS", Path.GetFileNameWithoutExtension(oidForFile)));
								output.Add(process, fileSet.Pack());
							}
						}
						// Returns once the reader is exhausted, so later name checks are not
						// reached even when the procedure returned no rows.
						return;
					}
				}
			}

			if (process.Name == "PaymentConvertProcess")
			{
				ExecutionPlan paymentConvertLib = process.Parameter[ 0 ] as ExecutionPlan;
				if (paymentConvertLib != null)
				{
					Int32 convertCount = 0;
					// Every payment gets its account, number, date and purpose loaded. Only
					// payments whose account is a Bill are counted and converted, so a plan of
					// three payments with two Bill accounts outputs 2.
					foreach (Payment payment in paymentConvertLib)
					{
						payment.LoadOptions = new MessageList();
						payment.LoadOptions.Include(Payment.AccountMember);
						payment.LoadOptions.Include(Payment.NumberMember);
						payment.LoadOptions.Include(Payment.DateMember);
						payment.LoadOptions.Include(Payment.PurposeMember);
						payment.Refresh();

						if (payment.Account is Bill)
						{
							convertCount += 1;

							Bill bill = (Bill)payment.Account;
							// The Lpu and Smo Oid paths must be loaded here because
							// CreateFomsPayment reads bill.Smo.Oid or bill.Lpu.Oid.
							bill.LoadOptions = new MessageList();
							bill.LoadOptions.Include(new ConditionGroup(new Condition[ ] { Bill.LpuMember, Column.OidMember }));
							bill.LoadOptions.Include(new ConditionGroup(new Condition[ ] { Bill.SmoMember, Column.OidMember }));
							bill.Refresh();
							this.CreateFomsPayment(bill, payment);
						}
					}
					output.Add(process, convertCount);
					return;
				}
			}

			if (process.Name == "UnloadPaymentOrderName")
			{
				ExecutionPlan paymentPack = process.Parameter[ 0 ] as ExecutionPlan;

				if (paymentPack != null)
				{
					Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
					foreach (Payment order in paymentPack)
					{
						Bill bill = order.Account as Bill;
						// Orders whose account is not a Bill, or that have no FomsPayment yet, are
						// skipped and add nothing to the dictionary.
						if (bill != null && order.FomsPayment != null)
						{
							InsuranceSource.TerritorialFund fund = ((RecordCacheBase<string, InsuranceSource.TerritorialFund>)ReferenceCaches.EmptyCast).GetItems()[ 0 ];
							String payerOid = String.Empty;
							String recipientOid = String.Empty;
							if (Convert.ToInt32(order.FomsPayment.Direction) == 0)
							{
								recipientOid = Convert.ToString(bill.Lpu.Oid);
								payerOid = Convert.ToString(fund.Record.Organization.Oid);
							}
							else
							{
								recipientOid = Convert.ToString(fund.Record.Organization.Oid);
								payerOid = Convert.ToString(bill.Smo.Oid);
							}

							using (IDbCommand command = DbProvider.Current.CreateCommand())
							using (IDbConnection connection = DbProvider.Current.CreateConnection())
							{
								// A free number is taken for every order, whether or not the
								// procedure's row later supplies its own file name.
								String oidForFile = "PL" + payerOid + recipientOid + DateTime.Now.Year.ToString().FormatStringTo(2) + AutoNumbers.GetFreeNumber("IES.FOMS_PAYMENT", "FomsPaymentNumber").ToString().PadLeft(4, '0');

								connection.Open();
								command.Connection = connection;
								command.CommandType = CommandType.StoredProcedure;
								command.CommandTimeout = ServerSettings.CommandTimeout;
								command.CommandText = "sp_GetPaymentPackFile";
								command.Parameters.Add(DbProvider.Current.CreateParameter("PaymentOrderID", order.Id));
								command.Parameters.Add(DbProvider.Current.CreateParameter("FileName", oidForFile));
								using (IDataReader reader = (IDataReader)DbExecutor.Execute(command, ReaderBehavior.Default, ServerContext.Current, null))
								{
									while (reader.Read())
									{
										String filename = (String)reader.GetValue(0);
										String content = (String)reader.GetValue(1);
										XmlDocument xmlDoc = new XmlDocument();
										using (StringReader sr = new StringReader(content))
										{
											xmlDoc.Load(sr);
											System.Text.StringBuilder sb = new StringBuilder();
											using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, new XmlWriterSettings { Indent = true })) { xmlDoc.WriteTo(writer); }
											// A returned file name longer than one character
											// replaces the generated one, while an empty or
											// one-character name keeps the generated one. The
											// replacement persists for later rows of the same
											// order.
											oidForFile = filename.Length > 1 ? filename : oidForFile;
											FileSet fileSet = new FileSet();
											ExportFile exportFile = new ExportFile();
											exportFile.Name = oidForFile + ".XML";
											exportFile.Content = Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString());
											fileSet.Files.Add(exportFile);
											// Keys are "<name>.OMS"; two rows or orders producing
											// the same name make Dictionary.Add throw
											// ArgumentException.
											files.Add(oidForFile + ".OMS", fileSet.Pack());
										}
									}
								}
							}
						}
					}
					output.Add(process, files);
					return;
				}
			}

			if (process.Name == "UnLoadSchetsFomsPaymentName")
			{
				Payment payment = process.Parameter[ 0 ] as Payment;
				if (payment != null)
				{
					payment.LoadOptions = new MessageList();
					// Loads the account through the IES.MTR_SCHET context key down to its Lpu and
					// Smo Oids, plus all members of the payment, so CreateFomsPayment can read
					// bill.Smo.Oid and bill.Lpu.Oid.
					payment.LoadOptions.Include(new ConditionGroup(new Condition[ ] { Payment.AccountMember, new ContextKey("IES.MTR_SCHET"), Bill.LpuMember, Column.OidMember }));
					payment.LoadOptions.Include(new ConditionGroup(new Condition[ ] { Payment.AccountMember, new ContextKey("IES.MTR_SCHET"), Bill.SmoMember, Column.OidMember }));
					payment.LoadOptions.Include(new ConditionGroup(Payment.AccountMember));
					payment.LoadOptions.Include(CompareOperator.AllMembers);
					payment.Refresh();

					Bill bill = (Bill)payment.Account;

					FomsPayment fomsPayment = null;
					// Reuses an existing FomsPayment, so repeated unloads of one payment create
					// only one.
					if (payment.FomsPayment != null)
					{
						fomsPayment = payment.FomsPayment;
					}
					else
					{
						fomsPayment = this.CreateFomsPayment(bill, payment);
					}

					// Runs the FomsPayment through its own process and forwards the child's
					// "ParamName" entry and byte content under this process.
					Process childProcess = ProcessFactory.CreateProcess(fomsPayment);
					ProcessOutput childOutput = EntityLibrary.InvokeProcess(childProcess);

					output.Add("ParamName", (String)childOutput.GetValue("ParamName"));
					output.Add(process, (byte[])childOutput.GetValue(childProcess));
				}
			}
		}

		/// <summary>
		/// Returns the PAYMENT_DATA record for the fund with the given Oid, creating and saving one
		/// when none matches. The lookup ignores asRecipient: a record matches if the fund's name,
		/// INN or KPP equals the record's own field. Only a newly created record uses asRecipient,
		/// which chooses the fund's recipient or payer requisites; bank details are copied either
		/// way.
		/// </summary>
		public static PaymentData BuildPaymentData(string oid, bool asRecipient)
		{
			EntityQuery query = new EntityQuery("IES.PAYMENT_DATA");
			PaymentData result;
			ParameterCollection rootFilter = new ParameterCollection();
			SubQuery fundQuery = new SubQuery();
			fundQuery.EntityName = "IES.F001_TFOMS";
			ParameterCollection fundFilter = new ParameterCollection();
			fundFilter.Add(new FilterClause(new ConditionGroup(Column.OidMember), new ValueLiteral(oid)));

			ParameterCollection requisitesFilter = new ParameterCollection(LogicalOperator.Or);
			ConditionGroup fundName = new ConditionGroup(Column.NameMember);
			ConditionGroup dataName = new ConditionGroup(PaymentData.NameMember);
			// Each clause compares a fund column with a PaymentData member marked ScopeLevel 1,
			// and the Or operator lets any single clause match.
			dataName.ScopeLevel = 1;
			requisitesFilter.Add(new FilterClause(fundName, dataName));
			ConditionGroup fundInn = new ConditionGroup(Column.InnMember);
			ConditionGroup dataInn = new ConditionGroup(PaymentData.InnMember);
			dataInn.ScopeLevel = 1;
			requisitesFilter.Add(new FilterClause(fundInn, dataInn));
			ConditionGroup fundKpp = new ConditionGroup(Column.KppMember);
			ConditionGroup dataKpp = new ConditionGroup(PaymentData.KppMember);
			dataKpp.ScopeLevel = 1;
			requisitesFilter.Add(new FilterClause(fundKpp, dataKpp));

			fundFilter.Add(requisitesFilter);
			fundQuery.Filter = fundFilter;
			rootFilter.Add(fundQuery);
			query.Filter = rootFilter;
			// MaxRows 1 caps the result, so Count is either 0, leading to creation, or 1.
			query.MaxRows = 1;

			ExecutionPlan container = EntityConnection.Retrieve(query);
			if (container.Count == 1)
			{
				result = (PaymentData)container[ 0 ];
				return result;
			}
			result = (PaymentData)EntityLibrary.Resources.Create("IES.PAYMENT_DATA", true);
			Column fund = (Column)EntityLibrary.Resources.GetByNaturalKey("IES.F001_TFOMS", oid);
			fund.LoadOptions.Include(CompareOperator.AllMembers);
			fund.Refresh();
			result.Fund = fund;
			if (asRecipient)
			{
				result.Name = Convert.ToString(fund.RecipientName);
				result.Inn = Convert.ToString(fund.RecipientInn);
				result.Kpp = Convert.ToString(fund.RecipientKpp);
			}
			else
			{
				result.Name = Convert.ToString(fund.PayerName);
				result.Inn = Convert.ToString(fund.PayerInn);
				result.Kpp = Convert.ToString(fund.PayerKpp);
			}
			result.BankName = Convert.ToString(fund.BankName);
			result.Bik = Convert.ToString(fund.Bik);
			result.Account = Convert.ToString(fund.Account);
			result.CorrespondentAccount = Convert.ToString(fund.CorrespondentAccount);
			result.Okato = Convert.ToString(fund.Okato);
			result.Kbk = Convert.ToString(fund.Kbk);
			result.Save();
			return result;
		}

		/// <summary>
		/// Creates a FomsPayment for one payment and saves it. Its number falls back to the fund's
		/// DocumentNumber when the payment number is null or empty. Direction and PaymentData
		/// follow the bill kind: SmoBill gives 1 with payer data for the Smo Oid, and LpuBill gives
		/// 0 with recipient data for the Lpu Oid. A LinkedBill is classified by its source account.
		/// Any other account leaves Direction and PaymentData unset. The bill must already have Lpu
		/// and Smo Oids loaded.
		/// </summary>
		private FomsPayment CreateFomsPayment(Bill bill, Payment payment)
		{
			string fundOid = Convert.ToString(((RecordCacheBase<string, InsuranceSource.TerritorialFund>)ReferenceCaches.EmptyCast).GetItems()[ 0 ].Record.Organization.Oid);
			FomsPayment fomsPayment = (FomsPayment)EntityLibrary.Resources.Create("IES.FOMS_PAYMENT", true);
			Column fund = (Column)EntityLibrary.Resources.GetByNaturalKey("IES.F001_TFOMS", fundOid);
			fund.LoadOptions.Include(CompareOperator.AllMembers);
			fund.Refresh();

			fomsPayment.Number = payment.Number == null || Convert.ToString(payment.Number) == "" ? Convert.ToString(fund.DocumentNumber) : Convert.ToString(payment.Number);
			fomsPayment.Date = Convert.ToDateTime(payment.Date);
			fomsPayment.Purpose = Convert.ToString(payment.Purpose);

			if (payment.Account is SmoBill)
			{
				string smoOid = Convert.ToString(bill.Smo.Oid);
				fomsPayment.Direction = 1;
				fomsPayment.PaymentData = BuildPaymentData(smoOid, false);
			}
			else if (payment.Account is LpuBill)
			{
				string lpuOid = Convert.ToString(bill.Lpu.Oid);
				fomsPayment.Direction = 0;
				fomsPayment.PaymentData = BuildPaymentData(lpuOid, true);
			}
			else
			{
				LinkedBill linkedBill = payment.Account as LinkedBill;
				if (linkedBill != null)
				{
					linkedBill.LoadOptions = new MessageList();
					linkedBill.LoadOptions.Include(new ConditionGroup(MedicalActResultTypes.AccountEntity.SourceAccountMember));
					linkedBill.Refresh();
					// A source account that is not a SmoBill is handled like an LpuBill, including
					// any other account kind.
					if (linkedBill.SourceAccount is SmoBill)
					{
						string smoOid = Convert.ToString(bill.Smo.Oid);
						fomsPayment.Direction = 1;
						fomsPayment.PaymentData = BuildPaymentData(smoOid, false);
					}
					else
					{
						string lpuOid = Convert.ToString(bill.Lpu.Oid);
						fomsPayment.Direction = 0;
						fomsPayment.PaymentData = BuildPaymentData(lpuOid, true);
					}
				}
			}
			// The link is set on both sides before Save, so the payment records its FomsPayment
			// and the FomsPayment lists the payment.
			payment.FomsPayment = fomsPayment;
			fomsPayment.Payments.Add(payment);
			fomsPayment.Save();
			return fomsPayment;
		}
	}
}
