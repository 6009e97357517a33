using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.UI.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.SDProcessing;

namespace IXRARIX.Client
{
	internal partial class LoadPaymentClientModule : ClientModuleBase, IContextCommandProvider
	{
		public static bool IsLoaded {
			get { return ClientModulesProcessor.IsModuleLoaded(new ModuleInfo("IES", "ContractClientModule")); }
		}

		public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
		{
			ManualOrderAttachmentEnable = features["ManualOrderAttachmentEnable"] != null;

			var paymentCommands = commands.AddCategory("Счета-реестры/Межтерриториальные счета/Платежные поручения");
			var fpIs = new FilterPair(new ColumnExpression(FomsPaymentEntity.DirectionColumn), new EntityParameter(0, "IES.FOMS_PAYMENT", "PaymentIs"));
			var cmdIs = new CommandFilter
			{
				ToolbarItemText = "Платежные поручения входящие",
				ObjectName = "IES.FOMS_PAYMENT",
				ShowFilteredCommand = true,
				ColorExpressionDataSource = "COLOR_TYPE",
				FilterName = "Payment_IN",
				FilterCollection = fpIs
			};
			paymentCommands.Add(ToolbarCommands.Prepare(UICommand.FromCommandFilter(cmdIs)));

			var fpOut = new FilterPair(new ColumnExpression(FomsPaymentEntity.DirectionColumn), new EntityParameter(1, "IES.FOMS_PAYMENT", "PaymentIs"));
			var cmdOut = new CommandFilter
			{
				ToolbarItemText = "Платежные поручения исходящие",
				ObjectName = "IES.FOMS_PAYMENT",
				ShowFilteredCommand = true,
				ColorExpressionDataSource = "COLOR_TYPE",
				FilterName = "Payment_OUT",
				FilterCollection = fpOut
			};
			paymentCommands.Add(ToolbarCommands.Prepare(UICommand.FromCommandFilter(cmdOut)));

			if (ManualOrderAttachmentEnable)
			{
				var cmdLocal = new CommandFilter
				{
					ToolbarItemText = "Платежные поручения бухгалтерия",
					ObjectName = "IES.PAYMENT_ORDER",
					ShowFilteredCommand = true,
					ColorExpressionDataSource = "COLOR_TYPE",
					FilterName = "Payment_LOCAL",
				};
				paymentCommands.Add(ToolbarCommands.Prepare(UICommand.FromCommandFilter(cmdLocal)));
			}
			var toolbar = commands.AddCategory("ТулбарДляОператоров");
			if (features[LoadPaymentTreasury] != null)
			{
				toolbar.AddCommand(new UICommand("Загрузка платёжек казначейства", LoadPaymentTreasury), "IES.Client", "IES.Client.Resources.document_revert.ico", CommandOrder.Last);
			}
			if (features[LoadPayOrderBUH] != null)
			{
				toolbar.AddCommand(new UICommand("Загрузка платежных поручений(рег.)", LoadPayOrderBUH), "IES.Client", "IES.Client.Resources.document_revert.ico", CommandOrder.Last);
			}
			if (features[LoadFomsPaymentTFOMS] != null)
			{
				toolbar.AddCommand(new UICommand("Загрузка сведений об оплате(фед.)", LoadFomsPaymentTFOMS), "IES.Client", "IES.Client.Resources.download.ico", CommandOrder.Last);
			}
			if (features[ConvertToFomsPayment] != null)
			{
				toolbar.AddCommand(new UICommand("Создать Федеральные платежные поручения", ConvertToFomsPayment), "IES.Client", "IES.Client.Resources.download.ico", CommandOrder.Last);
			}
			if (features[UnloadPaymentPackFile] != null)
			{
				toolbar.AddCommand(new UICommand("Выгрузка платёжных поручений(рег.)", UnloadPaymentPackFile), "IES.Client", "IES.Client.Resources.download.ico", CommandOrder.Last);
			}
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			var contexts = base.GetProcessKeys();
			contexts.Add(new ProcessKey(LoadPayOrderBUH, null));
			contexts.Add(new ProcessKey(LoadFomsPaymentTFOMS, null));
			contexts.Add(new ProcessKey(UnloadPayOrderBUH, null));
			contexts.Add(new ProcessKey(ConvertToFomsPayment, null));
			contexts.Add(new ProcessKey(LoadPaymentTreasury, null));
			contexts.Add(new ProcessKey(UnloadPaymentPackFile, null));
			contexts.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PAYMENT_DATA"));
			contexts.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FOMS_PAYMENT"));
			contexts.Add(new ProcessKey(UnLoadFomsPayment, "IES.FOMS_PAYMENT"));
			contexts.Add(new ProcessKey(UnLoadSchetsFomsPayment, "IES.MTR_SCHET"));
			if (ManualOrderAttachmentEnable)
			{
				contexts.Add(new ProcessKey(SetSchetToOrder, "IES.PAYMENT_ORDER"));
				contexts.Add(new ProcessKey(ClearSchetFromOrder, "IES.PAYMENT_ORDER"));
			}
			return contexts;
		}


		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "COMMAND_OPEN_FORM":
				{
					EntityBase entity = null;
					IForm form = null;
					if (process.Object is EntityBase)
					{
						entity = (EntityBase)process.Object;
						switch (entity.EntityState.EntityName)
						{
							case "IES.FOMS_PAYMENT":
								form = new PaymentFomsForm();
								break;
							case "IES.PAYMENT_DATA":
								form = new PaymentDataForm();
								break;
						}
					}
					if (form != null)
					{
						form.Data = entity;
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}

					process.SendOnServer = false;
					break;
				}
				case LoadPayOrderBUH:
				{
					var od = new OpenFileDialog { Multiselect = true, Filter = @"Все файлы (*.*)|*.*|ZIP-OMS файл (*.zip;*.oms)|*.zip;*.oms|XML файл (*.xml)|*.xml" };
					if (od.ShowDialog() == DialogResult.OK)
					{
						var packet = File.ReadAllBytes(od.FileName);
						if (packet.Length > 0)
						{
							var tree = (ProcessImportObject)EntityBase.CreateNewEntity("IES.PROCESS_IMPORT_OBJECT", true);
							tree.Ochered.Value = 0;
							tree.PotokNum.Value = 0;
							tree.Paket.Value = 10;
							tree.SetFile(packet, false);
							tree.FileName.Value = Path.GetFileName(od.FileName);
							var result = HL7MessageProcessing.ParseHL7(tree, null);
							if (result.Objects != null && result.Result != null)
							{
								var pack = result.Result as PaymentPackEntity;
								if (pack != null)
								{
									var objects = (EntityCollection)result.Objects;
									// The key array's element type is taken from the first
									// object's key, so every key in the collection must share that
									// type; an empty collection would fail here, since objects[0]
									// is read before the count is checked.
									var t = Array.CreateInstance(objects[0].GetKeyValue().GetType(), objects.Count);
									for (int i = 0; i < t.Length; i++)
									{
										t.SetValue(objects[i].GetKeyValue(), i);
									}

									// Shows only the orders from this file that still have no
									// invoice, so the operator can attach them in the modal list
									// before the check below runs.
									var ef = new ExpressionExp();
									ef.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.IdColumn), new ValueExpression(t), FilterType.IS_IN));
									ef.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.SchetColumn), new ValueExpression(null)));
									var cmdWithoutSchet = new CommandFilter
									{
										ObjectName = "IES.PAYMENT_ORDER",
										FilterCollection = ef,
										AllowEdit = false,
										FilterName = "PaymentOrderWithoutSchet"
									};
									var selectDep = CommandsProcessor.CreateProcess(cmdWithoutSchet);
									// The window must be modal so that the check for unlinked
									// orders runs only after the operator closes it.
									selectDep.SetParameterValue("ForceModal", true);
									selectDep.Run();
									var query = new EntityQuery("IES.PAYMENT_ORDER");
									var ef2 = new ExpressionExp();
									ef2.AddArguments(new FilterPair(PayOrderEntity.PackColumn, new EntityReference(pack, null)));
									ef2.AddArguments(new FilterPair(PayOrderEntity.SchetColumn, new ValueExpression(null)));
									query.Filter = ef2;
									// Any order in the pack still without an invoice causes the
									// whole pack to be deleted, not just those orders. An import
									// therefore either links every order or leaves nothing behind.
									if (query.GetEntities().Count > 0)
									{
										MessageBox.Show(@"Остались платёжные поручения, у которых не проставлен счёт, весь пакет будет удален!");
										pack.Delete();
									}
									// The break leaves the switch from inside the nested if, so a
									// pack result never reaches the message-file export below.
									process.SendOnServer = false;
									break;
								}
							}
							// Reached when parsing did not produce a payment pack; each entry in
							// MessageTypes is written as a text file named by its key, in
							// Windows-1251.
							if (result.MessageTypes.Count > 0)
							{
								var folderDialog = new FolderBrowserDialog();
								folderDialog.ShowNewFolderButton = true;
								folderDialog.SelectedPath = Path.GetDirectoryName(od.FileName);
								if (folderDialog.ShowDialog() == DialogResult.OK)
								{
									var path = folderDialog.SelectedPath;
									foreach (var s in result.MessageTypes.Keys)
									{
										File.WriteAllText(Path.Combine(path, s), (string)result.MessageTypes[s].Content, System.Text.Encoding.GetEncoding(1251));
									}
								}
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
				case LoadFomsPaymentTFOMS:
				{
					var od = new OpenFileDialog { Multiselect = false, Filter = @"Файл со сведениями об оплате (PL*.oms)|*.oms" };
					if (od.ShowDialog() == DialogResult.OK)
					{
						var packet = File.ReadAllBytes(od.FileName);
						if (packet.Length > 0)
						{
							var tree = (ProcessImportObject)EntityBase.CreateNewEntity("IES.PROCESS_IMPORT_OBJECT", true);
							tree.Ochered.Value = 0;
							tree.PotokNum.Value = 0;
							tree.Paket.Value = 19; // Загрузка входящих сведений об оплате ФОМС
							tree.SetFile(packet, false);
							tree.FileName.Value = Path.GetFileName(od.FileName);
							var result = HL7MessageProcessing.ParseHL7(tree, null);
							if (result != null && result.MessageTypes.Count > 0)
							{
								var folderDialog = new FolderBrowserDialog();
								folderDialog.ShowNewFolderButton = true;
								folderDialog.SelectedPath = Path.GetDirectoryName(od.FileName);
								if (folderDialog.ShowDialog() == DialogResult.OK)
								{
									var path = folderDialog.SelectedPath;
									foreach (var s in result.MessageTypes.Keys)
									{
										File.WriteAllText(Path.Combine(path, s), (string)result.MessageTypes[s].Content, System.Text.Encoding.GetEncoding(1251));
									}
								}
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
				case UnloadPayOrderBUH:
				{
					var pathorders = Utils.GetPathParamFromProcess(process, "UnloadPayOrderBUHPath", out _);
					if (pathorders != string.Empty)
					{
						var cm = PaymentProcesses.CreateUnloadPayOrderBUH((MTRSchetEntity)process.Object);
						var result = cm.Run();
						var st = (byte[])result[cm];
						var param = (string)result["ParamName"];
						File.WriteAllBytes(Path.Combine(pathorders, param), st);
					}
					process.SendOnServer = false;
					break;
				}
				case UnLoadFomsPayment:
				{
					// count is the number of objects in the current batch. It is decremented once
					// per order, so 0 marks the last of several selected orders and -1 marks a
					// single order run. For example, with 3 orders the summary appears only on the
					// third.
					var fomsPath = Utils.GetPathParamFromProcess(process, "UnLoadFomsPaymentPath", out var count);
					var count2 = count;
					if (fomsPath != string.Empty)
					{
						count2--;
						var cm = PaymentProcesses.CreateUnloadFomsPayment((FomsPaymentEntity)process.Object);
						var result = cm.Run();
						// A null result means the order has no attached invoices. The method
						// returns at once, so no file is written and later messages are skipped.
						if (result[cm] == null)
						{
							MessageBox.Show(@"Платёжка не содержит вложенных счетов");
							process.SendOnServer = false;
							return;
						}
						var st2 = (byte[])result[cm];
						var param2 = (string)result["ParamName"];
						File.WriteAllBytes(Path.Combine(fomsPath, param2), st2);
						if (count2 == 0)
						{
							MessageBox.Show($@"Успешно сохранено {count} федеральных платёжных поручений!",
								@"Сохранение фед. платёжек");
						}

						if (count2 == -1)
						{
							MessageBox.Show(@"Федеральное платёжное поручение успешно сохранено!", @"Сохранение фед. платёжек");
						}
					}
					process.SendOnServer = false;
					break;
				}
				case ConvertToFomsPayment:
				{
					var ef = new ExpressionExp();
					ef.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.OperationDateColumn), new QueryParameter(DataType.DateTime, @"Дата с", false, null), FilterType.GREATER_OR_EQUAL));
					// The upper date bound is optional: the OR passes when the "Дата по" parameter
					// is left empty. Both entries share that name, so one value serves both.
					var ef2 = new ExpressionExp(OperationType.OR);
					ef2.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.OperationDateColumn), new QueryParameter(DataType.DateTime, @"Дата по", false, null), FilterType.LESS_OR_EQUAL));
					ef2.AddArguments(new QueryParameter(DataType.DateTime, @"Дата по", true, null));
					ef.AddArguments(ef2);
					// Limits the query to orders that are not yet linked to a federal payment
					// order, so repeated runs do not convert them twice.
					ef.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.FomsPaymentColumn), new EntityReference(@"IES.FOMS_PAYMENT", null, null)));
					var query = new EntityQuery("IES.PAYMENT_ORDER");
					var parameters = new List<QueryParameter>();
					QueryParameter.CollectParameters(ef, parameters);
					// A null result means the operator cancelled the dialog, and then nothing is
					// queried.
					var values = QueryParameter.AskValues(parameters);

					if (values != null)
					{
						QueryParameter.ApplyValues(ef, values);
						query.Filter = ef;
						var orders = query.GetEntities();
						if (orders.Count > 0)
						{
							var cm = PaymentProcesses.CreateConvertToFomsPayment(orders);
							// The command result under cm is used only as a count of created
							// orders for the message.
							var count = cm.Run()[cm].ToString();
							MessageBox.Show($@"Создано {count} Федеральных платёжных поручений");
						}
					}
					process.SendOnServer = false;
					break;
				}
				case UnLoadSchetsFomsPayment:
				{
					var pathSchet = Utils.GetPathParamFromProcess(process, "UnLoadSchetsFomsPaymentPath", out _);
					if (pathSchet != string.Empty)
					{
						var schet = (MTRSchetEntity)process.Object;
						var qr = new EntityQuery("IES.PAYMENT_ORDER");
						qr.Filter = new FilterPair(new ColumnExpression(PayOrderEntity.SchetColumn), new EntityReference(schet, null));
						var result = qr.GetEntities();
						if (result.Count > 0)
						{
							PayOrderEntity order = null;
							// With several orders on one invoice, the operator picks one.
							// Cancelling leaves order null and writes nothing.
							if (result.Count > 1)
							{
								var uiq = new CommandFilter
								{
									ObjectName = "IES.PAYMENT_ORDER",
									FilterCollection = new FilterPair(new ColumnExpression(PayOrderEntity.SchetColumn), new EntityReference(schet, null))
								};
								var mbent = CommandsProcessor.ProcessCommand(uiq);
								if (mbent != null)
								{
									order = (PayOrderEntity)mbent;
								}
							}
							else
							{
								order = (PayOrderEntity)result[0];
							}
							if (order != null)
							{
								var cm = PaymentProcesses.CreateUnloadSchetsFomsPayment(order);
								var result2 = cm.Run();
								var st = (byte[])result2[cm];
								var param = (string)result2["ParamName"];
								File.WriteAllBytes(Path.Combine(pathSchet, param), st);
							}
						}
						else
						{
							MessageBox.Show(@"Счёт не содержит федеральных платёжный поручений", @"Сохранение фед. платёжек");
						}

					}
					process.SendOnServer = false;
					break;
				}
				case SetSchetToOrder:
				{
					// This is set before the picker opens, so the command stays on the client even
					// if the operator cancels.
					process.SendOnServer = false;
					var parameters = new CommandFilter { ObjectName = "IES.MTR_SCHET" };
					var session = CommandsProcessor.ProcessCommand(parameters);
					if (session != null)
					{
						var po = (PayOrderEntity)process.Object;
						po.SetSchetLink((MTRSchetEntity)session);
						// The link change is only marked as changed here, not saved. Persisting it
						// is left to the caller's save path.
						po.MarkAsChanged();
					}
					break;
				}
				case ClearSchetFromOrder:
				{
					process.SendOnServer = false;
					var po = (PayOrderEntity)process.Object;
					po.SetSchetLink(null);
					po.MarkAsChanged();
					break;
				}
				case LoadPaymentTreasury:
				{
					var od = new OpenFileDialog { Multiselect = false, Filter = @"Файл со сведениями об оплате (*.xls)|*.xls" };
					if (od.ShowDialog() == DialogResult.OK)
					{
						var packet = File.ReadAllBytes(od.FileName);
						if (packet.Length > 0)
						{
							var tree = (ProcessImportObject)EntityBase.CreateNewEntity("IES.PROCESS_IMPORT_OBJECT", true);
							tree.Ochered.Value = 0;
							tree.PotokNum.Value = 0;
							tree.Paket.Value = 27;
							tree.SetFile(packet, false);
							tree.FileName.Value = Path.GetFileName(od.FileName);
							var result = HL7MessageProcessing.ParseHL7(tree, null);
							if (result != null && result.MessageTypes.Count > 0)
							{
								var folderDialog = new FolderBrowserDialog();
								folderDialog.ShowNewFolderButton = true;
								folderDialog.SelectedPath = Path.GetDirectoryName(od.FileName);
								if (folderDialog.ShowDialog() == DialogResult.OK)
								{
									var path = folderDialog.SelectedPath;
									foreach (var s in result.MessageTypes.Keys)
									{
										File.WriteAllText(Path.Combine(path, s), (string)result.MessageTypes[s].Content, System.Text.Encoding.GetEncoding(1251));
									}
								}
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
				case UnloadPaymentPackFile:
				{
					var folderDialog = new FolderBrowserDialog();
					// The folder from the last export is offered as the starting folder. It is
					// saved back into AppSettings below, but only in memory for this process.
					var selectedPath = ConfigurationManager.AppSettings?["UnloadPaymentPackFilePath"];
					if (selectedPath != null && !string.IsNullOrEmpty(selectedPath))
					{
						folderDialog.SelectedPath = selectedPath;
					}

					if (folderDialog.ShowDialog() == DialogResult.OK)
					{
						ConfigurationManager.AppSettings["UnloadPaymentPackFilePath"] =
							folderDialog.SelectedPath;
						var expFilterOrders = new ExpressionExp();

						// Each optional text filter is an OR of three terms: the column match, the
						// parameter being an empty string, and the parameter being unset. Any of
						// them being true turns the filter off.
						var efNumber = new ExpressionExp(OperationType.OR);
						efNumber.AddArguments(new FilterPair(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.SchetColumn, SchetEntityBase.NumberColumn }), new QueryParameter(DataType.String, @"Номер счета", false, null)));
						efNumber.AddArguments(new FilterPair(new QueryParameter(DataType.String, @"Номер счета", false, null), new ValueExpression((object)"")));
						efNumber.AddArguments(new QueryParameter(DataType.Boolean, @"Номер счета", true, null));
						expFilterOrders.AddArguments(efNumber);

						var efOkato = new ExpressionExp(OperationType.OR);
						efOkato.AddArguments(new FilterPair(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.SchetColumn, new EntityCastExpression("IES.MTR_SCHET"), MTRSchetEntity.OkatoColumn }), new QueryParameter(DataType.String, @"ОКАТО территории", false, null)));
						efOkato.AddArguments(new FilterPair(new QueryParameter(DataType.String, @"ОКАТО территории", false, null), new ValueExpression((object)"")));
						efOkato.AddArguments(new QueryParameter(DataType.Boolean, @"ОКАТО территории", true, null));
						expFilterOrders.AddArguments(efOkato);

						var efSchetDate = new ExpressionExp();
						// Each date bound can be left empty on its own; the two bounds are
						// combined with AND.
						var efSchetDateFrom = new ExpressionExp(OperationType.OR);
						efSchetDateFrom.AddArguments(new FilterPair(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.SchetColumn, SchetEntityBase.DateColumn }), new QueryParameter(DataType.DateTime, @"Дата выставления с", false, null), FilterType.GREATER_OR_EQUAL));
						efSchetDateFrom.AddArguments(new QueryParameter(DataType.Boolean, @"Дата выставления с", true, null));
						efSchetDate.AddArguments(efSchetDateFrom);
						var efSchetDateTo = new ExpressionExp(OperationType.OR);
						efSchetDateTo.AddArguments(new FilterPair(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.SchetColumn, SchetEntityBase.DateColumn }), new QueryParameter(DataType.DateTime, @"Дата выставления по", false, null), FilterType.LESS_OR_EQUAL));
						efSchetDateTo.AddArguments(new QueryParameter(DataType.Boolean, @"Дата выставления по", true, null));
						efSchetDate.AddArguments(efSchetDateTo);
						expFilterOrders.AddArguments(efSchetDate);

						var efStatementNumber = new ExpressionExp(OperationType.OR);
						efStatementNumber.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.StatementNumberColumn), new QueryParameter(DataType.String, @"Номер выписки", false, null)));
						efStatementNumber.AddArguments(new FilterPair(new QueryParameter(DataType.String, @"Номер выписки", false, null), new ValueExpression((object)"")));
						efStatementNumber.AddArguments(new QueryParameter(DataType.Boolean, @"Номер выписки", true, null));
						expFilterOrders.AddArguments(efStatementNumber);

						var efStatementDate = new ExpressionExp();
						var efStatementDateFrom = new ExpressionExp(OperationType.OR);
						efStatementDateFrom.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.StatementDateColumn), new QueryParameter(DataType.DateTime, @"Дата выписки с", false, null), FilterType.GREATER_OR_EQUAL));
						efStatementDateFrom.AddArguments(new QueryParameter(DataType.DateTime, @"Дата выписки с", true, null));
						efStatementDate.AddArguments(efStatementDateFrom);
						var efStatementDateTo = new ExpressionExp(OperationType.OR);
						efStatementDateTo.AddArguments(new FilterPair(new ColumnExpression(PayOrderEntity.StatementDateColumn), new QueryParameter(DataType.DateTime, @"Дата выписки по", false, null), FilterType.LESS_OR_EQUAL));
						efStatementDateTo.AddArguments(new QueryParameter(DataType.DateTime, @"Дата выписки по", true, null));
						efStatementDate.AddArguments(efStatementDateTo);
						expFilterOrders.AddArguments(efStatementDate);

						var efFileName = new ExpressionExp(OperationType.OR);
						// The file name is matched with LIKE, so the operator can enter a pattern
						// rather than an exact name.
						efFileName.AddArguments(new FilterPair(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.PackColumn, ImportPackEntity.FileNameColumn }), new QueryParameter(DataType.String, @"Имя файла", false, null), FilterType.LIKE));
						efFileName.AddArguments(new FilterPair(new QueryParameter(DataType.String, @"Имя файла", false, null), new ValueExpression((object)"")));
						efFileName.AddArguments(new QueryParameter(DataType.Boolean, @"Имя файла", true, null));
						expFilterOrders.AddArguments(efFileName);

						var query = new EntityQuery("IES.PAYMENT_ORDER");
						query.SetSelectOptions(new SelectOptions());
						// The sender and receiver territory names and the federal direction are
						// preloaded with the orders for use by the export.
						query.Columns.Add(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.SchetColumn, new EntityCastExpression("IES.MTR_SCHET"), MTRSchetEntity.SenderColumn, TerritoryEntity.NameColumn }));
						query.Columns.Add(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.SchetColumn, new EntityCastExpression("IES.MTR_SCHET"), MTRSchetEntity.ReceiverColumn, TerritoryEntity.NameColumn }));
						query.Columns.Add(new ColumnExpression(new ExpressionBase[] { PayOrderEntity.FomsPaymentColumn, FomsPaymentEntity.DirectionColumn }));
						var parameters = new List<QueryParameter>();
						QueryParameter.CollectParameters(expFilterOrders, parameters);
						var values = QueryParameter.AskValues(parameters);
						if (values != null)
						{
							QueryParameter.ApplyValues(expFilterOrders, values);
							query.Filter = expFilterOrders;
							var orders = query.GetEntities();
							if (orders.Count > 0)
							{
								var cm = PaymentProcesses.CreateUnloadPaymentPack(orders);
								var pro = cm.Run();
								int i = 0;
								// One file is written per dictionary entry, keyed by file name;
								// files with the same name overwrite each other. The count shown
								// is the number of files written.
								foreach (var pair in (Dictionary<string, byte[]>)pro[cm])
								{
									File.WriteAllBytes(Path.Combine(folderDialog.SelectedPath, pair.Key), pair.Value);
									i++;
								}

								MessageBox.Show($@"Выгружено {i} платёжных поручений");
							}
						}
					}
					process.SendOnServer = false;
					break;
				}
			}
		}

		public void DefineCommands(CommandCollection collection, BaseObject child, string context, GEst.CommandsRequestType requestType)
		{
			// Exporting the order for accounting is offered only on issued or received invoices
			// and only in the operator context.
			if (child is VystavSchetaEntity || child is PostupSchetaEntity)
			{
				if (context == "operator")
				{
					collection.AddUICommand(UICommand.CreateContextCommand("Выгрузить платежное поручение для бухгалтерии", UnloadPayOrderBUH), null, null);
				}
			}

			if (child is MTRSchetEntity && context == "operator")
			{
				collection.AddUICommand(UICommand.CreateContextCommand("Выгрузить Федеральное платёжное поручение", UnLoadSchetsFomsPayment), null, null);
			}
			if (child is FomsPaymentEntity)
			{
				collection.AddUICommand(UICommand.CreateContextCommand("Выгрузить платёжное поручение", UnLoadFomsPayment), null, null);
			}
			var po = child as PayOrderEntity;
			if (po != null)
			{
				// In the existing-payment picker, orders can only be chosen, so the New and Edit
				// commands are removed.
				if (context != null && context.Equals(SelectExistingPayments))
				{
					collection.RemoveMenuCommands(EntityBase.CommandNew);
					collection.RemoveMenuCommands(EntityBase.CommandEdit);
				}

				if (ManualOrderAttachmentEnable)
				{
					// A structure request gets both link commands so that the menu layout is
					// complete; per-entity requests below get only the command that fits the
					// order's current state.
					if (requestType == RequestType.Structure)
					{
						collection.AddUICommand(UICommand.CreateContextCommand("Указать счет", SetSchetToOrder), null, null);
						collection.AddUICommand(UICommand.CreateContextCommand("Удалить ссылку на счет", ClearSchetFromOrder), null, null);
						return;
					}
					// Unsaved orders (no EntityId) get no link commands.
					if (po.EntityId != null)
					{
						if (po.MTRSchetEntity == null)
						{
							collection.AddUICommand(UICommand.CreateContextCommand("Указать счет", SetSchetToOrder), null, null);
							return;
						}
						collection.AddUICommand(UICommand.CreateContextCommand("Удалить ссылку на счет", ClearSchetFromOrder), null, null);
					}
				}

			}

		}
	}
}
