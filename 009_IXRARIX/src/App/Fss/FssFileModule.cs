/*
 * Client module for FSS files and FSS case records. It adds an import menu entry, lists the
 * commands it handles, and adds object menu items that trigger those commands. ExecuteCommand
 * takes the BusinessObject from the process "Context" value and branches on the command name.
 * Opening an FSS_FILE either imports a chosen file or shows the file list form, and opening an
 * FSS_SLUCH lets the user link it to a treatment case. OpenFss and CloseFss write StateFss, which
 * AddMenuItems reads back to choose which state command to offer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.UI.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using GEst.Client.ClientModules;
using CommandBinding = OperationModels.CommandBinding;
using AccessList = ParameterFactory.AccessList;
namespace App.Fss
{
    using IXRARIX.Entities;
    class FssFileModule : ClientModuleBase, IClientModule2
    {
        public override void InitializeModule(MenuNode menu, Hashtable configuration)
        {
            // The entry goes under an "Импорт" submenu rather than the root menu passed in.
            MenuNode collection = menu.CreateSubmenu("Импорт");
            MenuEntry m = new MenuEntry();
            m.Text = "Данные от ФСС";
            ((ICodedObject)m).EntityName = "IES.FSS_FILE";
            ((ICodedObject)m).UserProcess = "operator";
            m.ColorKey = "COLOR_TYPE";
            m.AllowShortcuts = false;
            m.MakeHistory = false;
            // A copy of the configured entry is added rather than the entry itself.
            collection.Add(new MenuEntry(m));
        }
        /// <summary>
        /// Возвращает список команд, доступных к выполнению.
        /// </summary>
        /// <returns>Доступные команды.</returns>
        public override List<CommandBinding> GetCommands()
        {
            // The base enumeration is extended, so commands declared by the base class stay
            // available alongside these five bindings.
            List<CommandBinding> list = base.CreateCommandEnumeration(this);
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FSS_FILE"));
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FSS_SLUCH"));
            list.Add(new CommandBinding("OpenFss", "IES.FSS_FILE"));
            list.Add(new CommandBinding("CloseFss", "IES.FSS_FILE"));
            list.Add(new CommandBinding("SetFss", "IES.FSS_SLUCH"));
            return list;
        }

        /// <summary>
        /// Метод обработки команд.
        /// </summary>
        /// <param name="input">Входной параметр с командой, которую нужно обработать.</param>
        public override void ExecuteCommand(RaldaVia.Common.Process input, RaldaVia.Common.ProcessOutput output)
        {
            // Requires a "Context" value on the process before any command is handled.
            base.assertObject("Context");
         
            BusinessObject e = null;
            // A context that is not a BusinessObject leaves e null, so COMMAND_OPEN_FORM does
            // nothing but close the navigation frame.
            if (input.GetValue("Context") is BusinessObject)
            {
                e = (BusinessObject)input.GetValue("Context");
            }

            String command = input.Command;
            switch (command)
            {
                case "COMMAND_OPEN_FORM":
                   // f stays null on every path except the non-operator FSS_FILE case, so only
                   // that case opens a form.
                   IForm f = null;
                   if (e != null)
                   {
                       var entityName = Convert.ToString(e.EntityName);
                       if (entityName == "IES.FSS_FILE")
                       {
                           // When C.isOperator() is true, no form is shown: the operator picks a
                           // file and it is imported directly.
                           if (C.isOperator())
                           {
                               OpenFileDialog ofd = new OpenFileDialog();
                               ofd.CustomizeByEntity("");
                               if (ofd.ShowDialog() == DialogResult.OK)
                               {
                                   var fssFile = (FSS_FILE)Api.Entity.CreateEntity("IES.FSS_FILE");
                                   // The whole file is read into memory, and its full path, not
                                   // just the file name, is stored as ZAPROS_NAME.
                                   fssFile.ZAPROS_DATA = File.ReadAllBytes(ofd.FileName);
                                   fssFile.ZAPROS_NAME = ofd.FileName;
                                   fssFile.ImportSluchLechenFromInsuranceFund();
                               }
                           }
                           else
                               f = new Server.Client.ExportData.FormFssFiles();
                       }
                       else if (entityName == "IES.FSS_SLUCH")
                       {
                           var c = (FSS_SLUCH)e;
                           // These load options make the refresh bring in the candidate cases, and
                           // the chain from the linked case through its account to the account
                           // status.
                           c.LoadOptions.Add(FSS_SLUCH.LINK_POTENTIAL_SLUCH);
                           c.LoadOptions.Add(new AccessList(new AccessRightItem[] { FSS_SLUCH.LINK_SCHET_SLUCH, AccessRights.LINK_SCHET, SCHET.LINK_STATUS }));
                           Api.ENT.Refresh(c);
                           if (c.PotentialSluch.Count > 0)
                           {
                               // Candidates are offered at once when no case is linked yet, and
                               // only after the user confirms when a case is already linked.
                               if (c.SCHET_SLUCH == null || Api.Dialog.MessageBox("У этой записи есть точно определенный случай лечения, хотите изменить его?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                               {
                                   var m = new MenuEntry();
                                   ((ICodedObject)m).EntityName = "IES.FSS_POTENTIAL_SLUCH";
                                   m.UniqueGlobalName = true;
                                   m.Text = "Наиболее вероятные случаи";
                                   // The dialog lists only candidate records whose FSS_SLUCH link
                                   // points at this record.
                                   CompareExpression list1 = new CompareExpression(new AccessList(PotentialSluch.LINK_FSS_SLUCH), new ObjectValue(c, null));
                                   m.ExpressionList = list1;
                                   PotentialSluch object1 = (PotentialSluch)Api.Dialog.OpenDialog(m);
                                   // Cancelling the dialog breaks out of the switch, so nothing is
                                   // saved and the "open account" prompt below is skipped.
                                   if (object1 == null)
                                       break;
                                   object1.LoadOptions.Add(PotentialSluch.LINK_SCHET_SLUCH);
                                   // The refresh must load the chosen case's account and that
                                   // account's period, because both are read on the next two
                                   // lines.
                                   object1.LoadOptions.Add(new AccessList(new AccessRightItem[] { PotentialSluch.LINK_SCHET_SLUCH, AccessRights.LINK_SCHET, SCHET.LINK_PERIOD }));
                                   Api.ENT.Refresh(object1);
                                   c.SCHET_SLUCH = object1.SCHET_SLUCH;
                                   c.PERIOD = object1.SCHET_SLUCH.SCHET.PERIOD;
                                   Api.Entity.Save(c);
                                   // After a successful link this break also skips the "open
                                   // account" prompt, which is reached only when no candidates
                                   // exist or the user declined to change the case.
                                   break;
                               }
                           }
                           if (c.SCHET_SLUCH != null)
                           {
                               if (Api.Dialog.MessageBox("Открыть счет в котором находится этот случай?", "Информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                               {
                                   // Opens the presentation of the linked case itself, using the
                                   // same input process.
                                   Api.Command.ExecuteSingleProcess(input, Api.DataDescriptionLanguage.CreateEntityPresentation(c.SCHET_SLUCH));
                               }
                           }
                       }
                   }
                   if (f != null)
                   {
                       // The form is registered with the MDI manager under the context object
                       // before it is opened.
                       Api.Form.RegisterFormInMDIManager(f, e);
                       Api.Command.ExecuteSingleProcess(input, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", f));
                   }
                   // This branch returns after closing the frame itself, so it does not reach the
                   // shared close call after the switch.
                   Api.MDI.CloseNavigationFrame(input, false);
                   return;
                case "OpenFss":
                    var fss1 = (FSS_FILE)e;
                    fss1.ClosedBy = Api.Instance.CurrentUser;
                    // Only the date part of the current time is kept.
                    fss1.ClosedDate = DateTime.Now.Date;
                    fss1.StateFss = 0;
                    Api.Entity.Save(fss1);
                    // Returning here skips the CloseNavigationFrame call that CloseFss and SetFss
                    // reach through break.
                    return;
                case "CloseFss":
                    var fss = (FSS_FILE)e;
                    fss.ClosedBy = Api.Instance.CurrentUser;
                    fss.ClosedDate = DateTime.Now.Date;
                    // StateFss 1 marks a closed file; AddMenuItems then offers "Открыть" instead
                    // of "Закрыть ФСС".
                    fss.StateFss = 1;
                    Api.Entity.Save(fss);
                    break;
                case "SetFss":
                    var c1 = (FSS_SLUCH)e;
                    c1.LoadOptions.Add(FSS_SLUCH.LINK_POTENTIAL_SLUCH);
                    // Same refresh as the FSS_SLUCH open path, so the record's current link state
                    // is loaded before it is changed.
                    c1.LoadOptions.Add(new AccessList(new AccessRightItem[] { FSS_SLUCH.LINK_SCHET_SLUCH, AccessRights.LINK_SCHET, SCHET.LINK_STATUS }));
                    Api.ENT.Refresh(c1);
                    var m1 = new MenuEntry();
                    ((ICodedObject)m1).EntityName = "IES.SCHET_SLUCH";
                    m1.UniqueGlobalName = true;
                    m1.Text = "Укажите случай лечения";
                    AccessList list = new AccessList(AccessRights.LINK_DATE);
                    // The filter keeps cases dated no earlier than 30 days before today. A case
                    // dated exactly 30 days back is listed, and one dated 31 days back is not.
                    CompareExpression list2 = new CompareExpression(list, new BoolValue(DateTime.Now.Date.AddDays(-30)), ValueKind.MoreEqual);
                    m1.Filter = list2;
                    AccessRights shet = (AccessRights)Api.Dialog.OpenDialog(m1);
                    // A cancelled dialog returns null and leaves the record unchanged, but the
                    // navigation frame is still closed.
                    if (shet != null)
                    {
                        c1.SCHET_SLUCH = shet;
                        Api.Entity.Save(c1);
                    }
                    break;
                default:
                    // Unknown commands return without closing the navigation frame.
                    return;
            }
            Api.MDI.CloseNavigationFrame(input, false);
        }

        /// <summary>
        /// Событие на показ пунктов меню объекта.
        /// </summary>
        /// <param name="m">Данные выбранного пункта меню.</param>
        /// <param name="c">Объект, который показывается. Может быть <i>null</i>.</param>
        /// <param name="eventType">Тип события, который вызвал срабатывание обработчика.</param>
        public void AddMenuItems(MenuNode m, BusinessObject c, string lang, ActionContext eventType)
        {
            if (c is FSS_FILE)
            {
                // With no specific action context both state commands are offered, whatever the
                // file's current state.
                if (eventType == ActionContext.None)
                {
                    m.Add("Открыть", "OpenFss", "IES.Client", "IES.Client.Resources.unlock.ico");
                    m.Add("Закрыть ФСС", "CloseFss", "IES.Client", "IES.Client.Resources.lock.ico");
                }
                else
                {
                    // StateFss 0 is the open state written by OpenFss, so only closing is offered;
                    // any other value offers reopening.
                    if (Convert.ToByte(((FSS_FILE)c).StateFss) == 0)
                    {
                        m.Add("Закрыть ФСС", "CloseFss", "IES.Client", "IES.Client.Resources.lock.ico");
                    }
                    else
                        m.Add("Открыть", "OpenFss", "IES.Client", "IES.Client.Resources.unlock.ico");
                }
            }
            // Not an else branch: both checks run, so an object that were both types would get all
            // items.
            if (c is FSS_SLUCH)
            {
                m.Add("Указать случай вручную", "SetFss", null, null);
            }
        }
    }
}
