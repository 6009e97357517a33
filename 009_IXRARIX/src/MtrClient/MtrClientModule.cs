/*
 * Plugs a set of invoice screens and commands into the client. InitializeModule reads switches
 * from the parameter table, adds optional toolbar buttons and four or five registry list entries
 * with their filters, and stores six flags. GetCommandDefinitions returns the command-name and
 * entity bindings the module handles; every command name passed explicitly to a button or menu
 * item built here appears in it. AddContextMenuItems is called for each context menu and picks
 * items by the entity's runtime type, the list's permission identifier and the action context. The
 * flags it reads are set only by InitializeModule, so that call must come first; until then they
 * stay false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Client;

namespace MtrClient
{
  class MtrClientModule : ClientModuleBase, IClientModule2
  {
    /// <summary>
    /// Each flag is true when its key exists in the parameter table with a non-null value. The
    /// value itself is never examined, so a key mapped to a boxed false still turns the flag on.
    /// </summary>
    private bool mtrSchetOutByPaymentDateEnabled;
    /// <summary>
    /// Read in AddContextMenuItems only when the payment-date flag is off, because the manual
    /// cashering check tests that flag first.
    /// </summary>
    private bool mtrSchetOutOnOpenEnabled;
    private bool loadMtrActSetHoldDateEnabled;
    /// <summary>
    /// Gates the "Удалить акт" item for operator on outgoing invoices. The DropMtrAct command
    /// itself is bound in GetCommandDefinitions whether or not this is set.
    /// </summary>
    private bool canDropMtrActEnabled;
    private bool mtrRefundMeansEnabled;
    /// <summary>
    /// Also gates the "Действия" menu item in InitializeModule. The MTRCopySchetSluchSank binding
    /// is added unconditionally.
    /// </summary>
    private bool mtrCopySchetSluchSankEnabled;

    #region Переопределяемые методы

    /// <summary>
    /// Static check usable without an instance: asks EntityClientModuleManager whether the module
    /// with this fixed pair of identifiers is active.
    /// </summary>
    public static bool IsModuleAvailable()
    {
      return EntityClientModuleManager.IsModuleActive(new ModuleIdentifier("IES", "EconomistMTRClientModule"));
    }

    /// <summary>
    /// Инициализация клиентского модуля
    /// </summary>
    public override void InitializeModule( MenuNode cmwtb, Hashtable hashParameters )
    {
      // Only the presence of each key matters. Other keys read below (LoadMtrSchet, LoadMtrAct,
      // LoadMtrLpuSchet, MtrSchetOutHide, RequestsToMO) are used once during initialization and
      // are not stored.
      mtrSchetOutByPaymentDateEnabled = hashParameters["MtrSchetOutByHandByPaymentDate"] != null;
      mtrSchetOutOnOpenEnabled = hashParameters["MtrSchetOutByHandOnOpenSchets"] != null;
      loadMtrActSetHoldDateEnabled = hashParameters["LoadMtrActSetHoldDate"] != null;
      canDropMtrActEnabled = hashParameters["CanDropMtrOutAct"] != null;
      mtrRefundMeansEnabled = hashParameters["MtrRefundMeans"] != null;
      mtrCopySchetSluchSankEnabled = hashParameters["MTRCopySchetSluchSank"] != null;
      // The copy-sanctions command goes into the context menu named "Действия", not onto the
      // toolbar.
      if (this.mtrCopySchetSluchSankEnabled){
        ClientModuleMenuHelper.CreateItemMenu(
          cmwtb.GetContextMenu("Действия"),
          new MenuCommand("Проставить санкции по исходящим счетам (в работе)", "MTRCopySchetSluchSank")
        );
      }
      // The operator toolbar is looked up once and shared by the three optional load buttons
      // below. Each button appears only when its own parameter key is present.
      MenuNode operatorToolBar = ClientModuleMenuHelper.GetToolBar(cmwtb, "ТулбарДляОператоров");
      //создание кнопки загрузки счетов МТР
      if (hashParameters["LoadMtrSchet"] != null)
        ClientModuleMenuHelper.CreateDropDownItemToolBar(operatorToolBar, new MenuCommand("Загрузка счета МТР", "LoadMtrSchet"),
          "IES.Client", "IES.Client.Resources.download.ico",MenuItemIdentifier.ItemMenuDisplayStyle.ImageAndText
          );
      //создание кнопки загрузки актов МТР
      if (hashParameters["LoadMtrAct"] != null)
        ClientModuleMenuHelper.CreateDropDownItemToolBar(operatorToolBar, new MenuCommand("Загрузка акта МТР", "LoadMtrAct"),
          "IES.Client", "IES.Client.Resources.document_revert.ico",
          MenuItemIdentifier.ItemMenuDisplayStyle.ImageAndText);
      //создание кнопки загрузки входящих счетов МТР от МО
      if (hashParameters["LoadMtrLpuSchet"] != null)
        ClientModuleMenuHelper.CreateDropDownItemToolBar(operatorToolBar, new MenuCommand("Загрузить счёт МТР от МО", "LoadMtrLpuSchet"),
          "IES.Client", "IES.Client.Resources.ActualSizeHS.ico",
          MenuItemIdentifier.ItemMenuDisplayStyle.ImageAndText);

      //меню реестров
      MenuNode ReestrsMenuGroup = ClientModuleMenuHelper.GetToolBar(cmwtb, "Счета-реестры/Межтерриториальные счета");

      #region Входящие

      // First registry entry, over IES.MTR_SCHET_LPU with permission "operator"; rows are coloured
      // from the COLOR_TYPE field.
      MenuEntry ReestrsMenuMtrLpuInfo = new MenuEntry();
      ReestrsMenuMtrLpuInfo.MenuItemCaption = "Входящие счета МТР от МО";
      ((ICodedObject)ReestrsMenuMtrLpuInfo).EntityStructIdentifier = "IES.MTR_SCHET_LPU";
      ((ICodedObject)ReestrsMenuMtrLpuInfo).PermissionIdentifier = "operator";
      ReestrsMenuMtrLpuInfo.UseColorType = true;
      ReestrsMenuMtrLpuInfo.ColorTypeFieldIdentifier = "COLOR_TYPE";
      // The Or group keeps rows whose IsClosed is false or has no value, so only rows with
      // IsClosed true are hidden. For example, of rows with false, null and true, the first two
      // show.
      FilterGroup mtrLpuFilter = new FilterGroup(FilterOperation.Or);
      mtrLpuFilter.Add(new FilterCondition(GridEvent.IsClosedProperty, new BoolValue(false)));
      mtrLpuFilter.Add(new FilterCondition(GridEvent.IsClosedProperty, new BoolValue(null)));
      ReestrsMenuMtrLpuInfo.Filter = mtrLpuFilter;

      // Second registry entry, over IES.MTR_SCHET, restricted by Type rather than by IsClosed.
      MenuEntry ReestrsMenuMtrInInfo = new MenuEntry();
      ReestrsMenuMtrInInfo.MenuItemCaption = "Входящие счета МТР от ТФОМС";
      ((ICodedObject)ReestrsMenuMtrInInfo).EntityStructIdentifier = "IES.MTR_SCHET";
      FilterGroup mtrInFilter = new FilterGroup(FilterOperation.Or);
      // A row appears if its Type equals 538 or 555; a row with any other Type is left out.
      mtrInFilter.Add(new FilterCondition(AccessRights.TypeProperty, new ValueFactory.IntegerValue(538, "IES.MTR_SCHET", "Type")));
      mtrInFilter.Add(new FilterCondition(AccessRights.TypeProperty, new ValueFactory.IntegerValue(555, "IES.MTR_SCHET", "Type")));
      ReestrsMenuMtrInInfo.Filter = mtrInFilter;
      ((ICodedObject)ReestrsMenuMtrInInfo).PermissionIdentifier = "operator";
      ReestrsMenuMtrInInfo.UseColorType = true;
      ReestrsMenuMtrInInfo.ColorTypeFieldIdentifier = "COLOR_TYPE";

      #endregion

      #region Исходящие

      // The outgoing and in-work entries share the entity IES.MTR_SCHET_OUT. They differ by
      // RealType (0 here, 1 below) and by permission identifier ("operator" versus "Work").
      // AddContextMenuItems later branches on that identifier.
      MenuEntry ReestrsMenuMtrOutInfo = new MenuEntry();
      ReestrsMenuMtrOutInfo.MenuItemCaption = "Исходящие счета МТР";
      ((ICodedObject)ReestrsMenuMtrOutInfo).EntityStructIdentifier = "IES.MTR_SCHET_OUT";
      ((ICodedObject)ReestrsMenuMtrOutInfo).PermissionIdentifier = "operator";
      ReestrsMenuMtrOutInfo.UseColorType = true;
      ReestrsMenuMtrOutInfo.ColorTypeFieldIdentifier = "COLOR_TYPE";
      FilterGroup mtrOutFilter = new FilterGroup();
      // RealType 0 is the base condition. The optional hide sub-group is added to this same group.
      mtrOutFilter.Add(new FilterCondition(OutgoingInvoice.RealTypeProperty, new ValueFactory.IntegerValue(0, "IES.MTR_SCHET_OUT", "RealType")));
      // When MtrSchetOutHide is present, a sub-group is added. It holds an existence condition on
      // IES.SCHET_ZAP, linked through AccessRights.SchetProperty, which nests an existence
      // condition on IES.SCHET_SLUCH, linked through SchetSluchLinks.ZapProperty.
      if (hashParameters["MtrSchetOutHide"] != null)
      {
        FilterGroup hideFilter = new FilterGroup();
        ExistsFilter zapFilter = new ExistsFilter();
        zapFilter.LinkProperties = new ParameterFactory.AccessList(AccessRights.SchetProperty);
        zapFilter.EntityName = "IES.SCHET_ZAP";
        ExistsFilter sluchFilter = new ExistsFilter();
        sluchFilter.LinkProperties = new ParameterFactory.AccessList(SchetSluchLinks.ZapProperty);
        sluchFilter.EntityName = "IES.SCHET_SLUCH";
        ((IDeadInfoHolder)zapFilter).NestedFilter = sluchFilter;
        hideFilter.Add(zapFilter);
        mtrOutFilter.Add(hideFilter);
      }
      ReestrsMenuMtrOutInfo.Filter = mtrOutFilter;

      #endregion

      #region В работе

      // In-work list: same entity, RealType 1 and permission "Work". That permission makes
      // AddContextMenuItems offer the corrected-invoice and correction-flag items instead of the
      // operator items.
      MenuEntry ReestrsMenuMtrInWorkInfo = new MenuEntry();
      ReestrsMenuMtrInWorkInfo.MenuItemCaption = "Счета в работе";
      ((ICodedObject)ReestrsMenuMtrInWorkInfo).EntityStructIdentifier = "IES.MTR_SCHET_OUT";
      ((ICodedObject)ReestrsMenuMtrInWorkInfo).PermissionIdentifier = "Work";
      ReestrsMenuMtrInWorkInfo.UseColorType = true;
      ReestrsMenuMtrInWorkInfo.ColorTypeFieldIdentifier = "COLOR_TYPE";
      // A single FilterCondition is assigned directly, with no group around it.
      ReestrsMenuMtrInWorkInfo.Filter = new FilterCondition(OutgoingInvoice.RealTypeProperty, new ValueFactory.IntegerValue(1, "IES.MTR_SCHET_OUT", "RealType"));

      #endregion

      // The four entries are added to the group in this order. Each gets a command name bound with
      // a null entity in GetCommandDefinitions, for example OpenReestrFormMtrLpu.
      ReestrsMenuGroup.Add(new ReestrMenu(ClientReestrHelper.GetOpenReestrFormCommand(ReestrsMenuMtrLpuInfo.MenuItemCaption, "OpenReestrFormMtrLpu", ReestrsMenuMtrLpuInfo)));
      ReestrsMenuGroup.Add(new ReestrMenu(ClientReestrHelper.GetOpenReestrFormCommand(ReestrsMenuMtrInInfo.MenuItemCaption, "OpenReestrFormMtrIn", ReestrsMenuMtrInInfo)));
      ReestrsMenuGroup.Add(new ReestrMenu(ClientReestrHelper.GetOpenReestrFormCommand(ReestrsMenuMtrOutInfo.MenuItemCaption, "OpenReestrFormMtrOut", ReestrsMenuMtrOutInfo)));
      ReestrsMenuGroup.Add(new ReestrMenu(ClientReestrHelper.GetOpenReestrFormCommand(ReestrsMenuMtrInWorkInfo.MenuItemCaption, "OpenReestrFormMtrInWork", ReestrsMenuMtrInWorkInfo)));

      // The requests list is added only when RequestsToMO is present, after the other four. Its
      // command comes from a different helper that takes no explicit command name.
      if (hashParameters["RequestsToMO"] != null)
      {
        #region Запросы в МО

        MenuEntry ReestrsMenuRequestsToMOInfo = new MenuEntry();
        ReestrsMenuRequestsToMOInfo.MenuItemCaption = "Запросы в МО";
        ((ICodedObject)ReestrsMenuRequestsToMOInfo).EntityStructIdentifier = "IES.REQUESTS_TO_MO";
        ((ICodedObject)ReestrsMenuRequestsToMOInfo).PermissionIdentifier = "operator";
        ReestrsMenuRequestsToMOInfo.UseColorType = true;
        ReestrsMenuRequestsToMOInfo.ColorTypeFieldIdentifier = "COLOR_TYPE";

        ReestrsMenuGroup.Add(new ReestrMenu(ClientReestrHelper.GetOpenReestrFormCommandForReestrsMenu(ReestrsMenuRequestsToMOInfo)));
        #endregion
      }
    }

    /// <summary>
    /// Метод возвращающий список команд, обрабатываемых данным модулем
    /// </summary>
    /// <returns>Список команд</returns>
    public override List<OperationModels.CommandBinding> GetCommandDefinitions()
    {
      // Starts from the commands the operation registry allows for this module and appends fixed
      // bindings. Each binding pairs a command name with an entity identifier. Null is passed for
      // the load, list-opening, AmountUnload and copy-sanctions commands.
      List<OperationModels.CommandBinding> lstCommands = AppServices.OperationRegistry.GetAllowedCommands(this);
      // COMMAND_OPEN_FORM is bound once per entity identifier listed here.
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.OUTER_ACT"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_LPU"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_IN"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_SANK"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_SANK_EXP"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_CORRECT"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_OUT"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_OUT_ZAP"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MTR_SCHET_PROTOCOL"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.PAYMENT_ORDER"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_DS"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SIGNED_MESSAGE"));
      lstCommands.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.REQUESTS_TO_MO"));
      lstCommands.Add(new OperationModels.CommandBinding("LoadMtrSchet", null));
      lstCommands.Add(new OperationModels.CommandBinding("LoadMtrAct", null));
      // Bound regardless of canDropMtrActEnabled; only the menu item depends on that flag.
      lstCommands.Add(new OperationModels.CommandBinding("DropMtrAct", null));
      lstCommands.Add(new OperationModels.CommandBinding("OpenReestrFormMtrIn", null));
      lstCommands.Add(new OperationModels.CommandBinding("OpenReestrFormMtrInWork", null));
      lstCommands.Add(new OperationModels.CommandBinding("OpenReestrFormMtrLpu", null));
      lstCommands.Add(new OperationModels.CommandBinding("OpenReestrFormMtrOut", null));
      lstCommands.Add(new OperationModels.CommandBinding("AmountUnload", null));
      lstCommands.Add(new OperationModels.CommandBinding("LoadMtrLpuSchet", null));
      lstCommands.Add(new OperationModels.CommandBinding("UnExportReestrTo1C", "IES.MTR_SCHET"));
      lstCommands.Add(new OperationModels.CommandBinding("CreateSchetOut", "IES.MTR_SCHET_OUT"));
      lstCommands.Add(new OperationModels.CommandBinding("BackToWork", "IES.MTR_SCHET_OUT"));
      lstCommands.Add(new OperationModels.CommandBinding("CreateSchetOutCorrect", "IES.MTR_SCHET"));
      // Each correction-flag command is bound twice, for IES.MTR_SCHET_SLUCH and
      // IES.SCHET_SLUCH_ACCOMPLISHED, so the same command name is handled for both entities.
      lstCommands.Add(new OperationModels.CommandBinding("DropCorrectFlag", "IES.MTR_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("DropCorrectFlag", "IES.SCHET_SLUCH_ACCOMPLISHED"));
      lstCommands.Add(new OperationModels.CommandBinding("SetDefaultCorrectFlag", "IES.MTR_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("SetDefaultCorrectFlag", "IES.SCHET_SLUCH_ACCOMPLISHED"));
      lstCommands.Add(new OperationModels.CommandBinding("SetOverridedCorrectFlag", "IES.MTR_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("SetOverridedCorrectFlag", "IES.SCHET_SLUCH_ACCOMPLISHED"));
      lstCommands.Add(new OperationModels.CommandBinding("SetPartiallyRetainedCorrectFlag", "IES.MTR_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("SetPartiallyRetainedCorrectFlag", "IES.SCHET_SLUCH_ACCOMPLISHED"));
      // Navigation commands come in pairs per source entity: one opens the related record and the
      // other its invoice.
      lstCommands.Add(new OperationModels.CommandBinding("GoToSluchOMS", "IES.MTR_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToSchetOMSbySluch", "IES.MTR_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToZapOMS", "IES.MTR_SCHET_OUT_ZAP"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToSchetOMSbyZap", "IES.MTR_SCHET_OUT_ZAP"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToSluchMTR", "IES.OMS_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToSchetMTRbySluch", "IES.OMS_SCHET_SLUCH"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToZapMTR", "IES.OMS_SCHET_ZAP"));
      lstCommands.Add(new OperationModels.CommandBinding("GoToSchetMTRbyZap", "IES.OMS_SCHET_ZAP"));
      lstCommands.Add(new OperationModels.CommandBinding("SetIsPay", "IES.MTR_SCHET_OUT"));
      lstCommands.Add(new OperationModels.CommandBinding("SendOuterResult", "IES.MTR_SCHET_LPU"));
      lstCommands.Add(new OperationModels.CommandBinding("SendOuterResultToLPU", "IES.MTR_SCHET_OUT"));
      lstCommands.Add(new OperationModels.CommandBinding("ManualCashering", "IES.MTR_SCHET_LPU"));
      // Close and CloseAndRefuse are bound to IES.REQUESTS_TO_MO. The "Закрыть" item built at the
      // end of AddContextMenuItems raises Close.
      lstCommands.Add(new OperationModels.CommandBinding("Close", "IES.REQUESTS_TO_MO"));
      lstCommands.Add(new OperationModels.CommandBinding("CloseAndRefuse", "IES.REQUESTS_TO_MO"));
      lstCommands.Add(new OperationModels.CommandBinding("MTRCopySchetSluchSank", null));

      return lstCommands;
    }

    /// <summary>
    /// Возникновение события открытия контекстного меню
    /// </summary>
    public void AddContextMenuItems( MenuNode cmContextMenu, BusinessObject EntityStruct,
      string permissionIdentifier, ActionContext actionContext)
    {
      // Runs before, and independently of, the type chain below. For these two kinds of entity the
      // Monitor and Expertise2 items are removed from whatever the menu already holds.
      if (((EntityStruct is IOMSSluchVizit) || (EntityStruct is IOMSSluchPersonDS)))
      {
        ClientModuleMenuHelper.RemoveItemMenu(cmContextMenu, BusinessObject.Monitor);
        ClientModuleMenuHelper.RemoveItemMenu(cmContextMenu, BusinessObject.Expertise2);
      }
      // The branches below form one if/else chain, so an entity gets items from at most one of
      // them. A GridEvent opened with permission "reestrselect" skips this branch and goes on to
      // the later type tests.
      if (EntityStruct is GridEvent && permissionIdentifier != "reestrselect")
      {
        // The first handler from FolderIndex.Handlers supplies the string settings that switch the
        // outer-result and manual cashering items.
        CommandHandler handler = FolderIndex.Handlers.GetValues()[0];
        // The empty check comes first, so BoolParser.Parse only gets a non-empty string. This item
        // also requires the "operator" permission, unlike the cashering items below.
        if (!string.IsNullOrEmpty(handler.SendOuterResultSetting) && BoolParser.Parse(handler.SendOuterResultSetting) && permissionIdentifier == "operator")
        {
          ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Отправить отказы в МО", "SendOuterResult"), null, null);
        }
        // Manual cashering needs this setting and then one of two flags. The payment-date flag
        // wins when both are set, because the open-invoice flag is only tested in the else branch.
        if (BoolParser.Parse(handler.ManualCasheringSetting))
        {
          if (mtrSchetOutByPaymentDateEnabled)
          {
            // In the default action context the item is offered without looking at the record; in
            // other contexts the record's state decides.
            if (actionContext == ActionContext.Default)
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Ручное раскассирование", "ManualCashering"), null, null);
            }
            else
            {
              GridEvent schetLpu = (GridEvent)EntityStruct;
              // By payment date, the item needs a payment order, a non-empty PaymentDate and State
              // equal to 8. For example, State "8" with a payment order but an empty PaymentDate
              // gives no item. The null and empty checks come first, so Convert.ToInt32 only runs
              // on a non-empty State.
              if (schetLpu.PaymentOrder != null && !string.IsNullOrEmpty(schetLpu.PaymentDate) && !string.IsNullOrEmpty(schetLpu.State) && Convert.ToInt32(schetLpu.State) == 8)
              {
                ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Ручное раскассирование", "ManualCashering"), null, null);
              }
            }
          }
          else if (mtrSchetOutOnOpenEnabled)
          {
            if (actionContext == ActionContext.Default)
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Ручное раскассирование", "ManualCashering"), null, null);
            }
            else
            {
              GridEvent schetLpu = (GridEvent)EntityStruct;
              // For open invoices the rule is the opposite: the item needs no payment order and
              // State 8, and PaymentDate is not consulted. For example, State "8" with a payment
              // order gives no item here.
              if (schetLpu.PaymentOrder == null && !string.IsNullOrEmpty(schetLpu.State) && Convert.ToInt32(schetLpu.State) == 8)
              {
                ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Ручное раскассирование", "ManualCashering"), null, null);
              }
            }
          }
        }
      }
      else if (EntityStruct is OutgoingInvoice)
      {
        // The "Сформировать счет" item is added for operator in every action context.
        if (permissionIdentifier == "operator")
        {
          ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Сформировать счет", "CreateSchetOut"),
            "IES.Client", "IES.Client.Resources.archive.ico");
        }
        OutgoingInvoice schetOut = (OutgoingInvoice)EntityStruct;
        // The same first handler as in the GridEvent branch, read here for SendOuterResultSetting.
        CommandHandler handler = FolderIndex.Handlers.GetValues()[0];
        if (actionContext == ActionContext.Default)
        {
          // In the default context, "Work" gets only the corrected-invoice item. "operator" gets
          // BackToWork, the optional DropMtrAct, SetIsPay and the optional send item, with no
          // check of the invoice's state.
          if (permissionIdentifier == "Work")
          {
            ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Сформировать исправленный счет", "CreateSchetOutCorrect"),
              "IES.Client", "IES.Client.Resources.archive.ico");
          }
          else if (permissionIdentifier == "operator")
          {
            ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Вернуть в работу", "BackToWork"), null, null);
            if (canDropMtrActEnabled)
            {
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Удалить акт", "DropMtrAct"),
                "IES.Client", "IES.Client.Resources.delete_16x.ico");
            }
            ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Отметить как (не)оплаченный для МО", "SetIsPay"), null, null);
            if (!string.IsNullOrEmpty(handler.SendOuterResultSetting) && BoolParser.Parse(handler.SendOuterResultSetting))
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Отправить данные стороннего акта в МО", "SendOuterResultToLPU"), null, null);
            }
          }
        }
        else if (permissionIdentifier == "Work")
        {
          ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Сформировать исправленный счет", "CreateSchetOutCorrect"),
            "IES.Client", "IES.Client.Resources.archive.ico");
        }
        else if (permissionIdentifier == "operator")
        {
          ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Отметить как (не)оплаченный для МО", "SetIsPay"), null, null);
          // The drop-act and send items need an attached act. With Act null, only SetIsPay and
          // possibly BackToWork appear.
          if (schetOut.Act != null)
          {
            if (canDropMtrActEnabled)
            {
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Удалить акт", "DropMtrAct"),
                "IES.Client", "IES.Client.Resources.delete_16x.ico");
            }
            if (!string.IsNullOrEmpty(handler.SendOuterResultSetting) && BoolParser.Parse(handler.SendOuterResultSetting))
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Отправить данные стороннего акта в МО", "SendOuterResultToLPU"), null, null);
            }
          }
          // BackToWork needs StateMTR 1 or 3 and no payment order. For example, StateMTR 3 with no
          // order shows it; StateMTR 2, or any invoice with an order, does not.
          if ((Convert.ToInt32(schetOut.StateMTR) == 1 || Convert.ToInt32(schetOut.StateMTR) == 3) && schetOut.PaymentOrder == null)
          {
            ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Вернуть в работу", "BackToWork"), null, null);
          }
        }
      }
      else
      {
        // Entities that are neither a GridEvent (with a non-reestrselect permission) nor an
        // OutgoingInvoice are tried as CorrectableItem first. Only non-correctable ones reach the
        // remaining type tests.
        var correctable = EntityStruct as CorrectableItem;
        if (correctable != null)
        {
          // In the default context the items are offered unconditionally. Otherwise they appear
          // only when the item's Record has an OutgoingInvoice as Parent, as checked below.
          if (actionContext == ActionContext.Default)
          {
            // "Work" gets the four correction-flag items, matching the DropCorrectFlag and
            // Set…CorrectFlag bindings. "operator" gets GoToSluchOMS and GoToSchetOMSbySluch.
            if (permissionIdentifier == "Work")
            {
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как не исправленный", "DropCorrectFlag"), "IES.Client",
                                  "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как исправленный", "SetDefaultCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как перевыставленный", "SetOverridedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как частично удержанный", "SetPartiallyRetainedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
            }
            else if (permissionIdentifier == "operator")
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Случай ОМС", "GoToSluchOMS"), null, null);
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет ОМС", "GoToSchetOMSbySluch"), null, null);
            }
          }
          else if (correctable.Record != null && correctable.Record.Parent is OutgoingInvoice)
          {
            if (permissionIdentifier == "Work")
            {
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как не исправленный", "DropCorrectFlag"), "IES.Client",
                                  "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как исправленный", "SetDefaultCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как перевыставленный", "SetOverridedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как частично удержанный", "SetPartiallyRetainedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
            }
            else if (permissionIdentifier == "operator")
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Случай ОМС", "GoToSluchOMS"), null, null);
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет ОМС", "GoToSchetOMSbySluch"), null, null);
            }
          }
        }
        else
        {
          // ISchetIssledMtrMenu entities get items only under "Work". With any other permission
          // they fall through to the MtrCase, OmsEntry and MtrEntry tests.
          var schetOutZap = EntityStruct as ISchetIssledMtrMenu;
          if (schetOutZap != null && permissionIdentifier == "Work")
          {
            if (actionContext == ActionContext.Default)
            {
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как не исправленный", "DropCorrectFlag"), "IES.Client",
                                  "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как исправленный", "SetDefaultCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как перевыставленный", "SetOverridedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как частично удержанный", "SetPartiallyRetainedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
            }
            else if (schetOutZap.Record != null && schetOutZap.Record.Parent is OutgoingInvoice)
            {
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как не исправленный", "DropCorrectFlag"), "IES.Client",
                                  "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как исправленный", "SetDefaultCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как перевыставленный", "SetOverridedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
              ClientModuleMenuHelper.CreateItemMenu(cmContextMenu, MenuCommand.Create("Отметить как частично удержанный", "SetPartiallyRetainedCorrectFlag"), "IES.Client",
                                "IES.Client.Resources.checkout.ico");
            }
          }
          else if (EntityStruct is MtrCase && permissionIdentifier == "operator")
          {
            if (actionContext == ActionContext.Default)
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Случай МТР", "GoToSluchMTR"), null, null);
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет МТР", "GoToSchetMTRbySluch"), null, null);
            }
            else
            {
              MtrCase mtrCase = (MtrCase)EntityStruct;
              if (mtrCase.Record != null && mtrCase.Record.Parent is GridEvent)
              {
                ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Случай МТР", "GoToSluchMTR"), null, null);
                ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет МТР", "GoToSchetMTRbySluch"), null, null);
              }
            }
          }
          else if (EntityStruct is OmsEntry && permissionIdentifier == "operator")
          {
            if (actionContext == ActionContext.Default)
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Запись ОМС", "GoToZapOMS"), null, null);
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет ОМС", "GoToSchetOMSbyZap"), null, null);
            }
            else
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Запись ОМС", "GoToZapOMS"), null, null);
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет ОМС", "GoToSchetOMSbyZap"), null, null);
            }
          }
          else if (EntityStruct is MtrEntry && permissionIdentifier == "operator")
          {
            if (actionContext == ActionContext.Default)
            {
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Запись МТР", "GoToZapMTR"), null, null);
              ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет МТР", "GoToSchetMTRbyZap"), null, null);
            }
            else
            {
              MtrEntry mtrEntry = (MtrEntry)EntityStruct;
              if (mtrEntry.Parent != null && mtrEntry.Parent is GridEvent)
              {
                ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Запись МТР", "GoToZapMTR"), null, null);
                ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Счет МТР", "GoToSchetMTRbyZap"), null, null);
              }
            }
          }
        }
      }

      // Evaluated for every entity after the chain above, so it applies whether or not an earlier
      // branch matched. Monitor and Expertise2 are removed, and operator gets "Закрыть", which
      // raises the Close command.
      if (EntityStruct is OMSSluchIssled)
      {
        ClientModuleMenuHelper.RemoveItemMenu(cmContextMenu, BusinessObject.Monitor);
        ClientModuleMenuHelper.RemoveItemMenu(cmContextMenu, BusinessObject.Expertise2);
        if (permissionIdentifier == "operator")
        {
          ClientModuleMenuHelper.AddItemMenu(cmContextMenu, MenuCommand.Create("Закрыть", "Close"), null, null);
        }
      }
    }

    #endregion
  }
}
