/*
 * Handles the open-list command and passes every other command to the base handler. It reads a
 * list name and an optional form descriptor from the process inputs. For plain-list requests, the
 * name is looked up among the registered tree-list types to pick a custom form class. Without a
 * custom type, a missing descriptor becomes a follow-up list process, and a given descriptor opens
 * a standard list form. With a custom type, the form is created by reflection. Forms that are
 * shown send their result through the output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using RaldaVia.Common;
using GEst.UI.Common;
using Int = WELTELIN.Entities.Int;
using WELTELIN.Entities;
using VC_Client = RaldaVia.Client;

namespace WELTELIN.Client
{
    class WELTELINClientCommandUIHandler : GEst.UI.UserInterface.ClientCommandUIHandler
    {
        public override void HandleProcess(RaldaVia.Common.Process process, ProcessOutput o)
        {
            if (String.Equals(process.Command, "COMMAND_OPEN_LIST"))
            {
                string listName = process.Inputs["ParameterString"] as string;
                FormDescriptor param = process.Inputs["ListParams"] as FormDescriptor;
                Type listType = null;

                if (String.Equals((string)process.Inputs["Context"], "PLAIN_LIST"))
                {
                    // Only plain-list requests let the descriptor's PlainListName stand in for a
                    // missing name, and only a registered name can select a custom type.
                    if (listName == null && param != null)
                        listName = ((INamedFormItem)param).PlainListName;
                    if (listName != null)
                        if (GEst.UI.UserInterface.ClientCommandUIHandler.TreeListControls != null && GEst.UI.UserInterface.ClientCommandUIHandler.TreeListControls.Count > 0)
                            listType = (Type)GEst.UI.UserInterface.ClientCommandUIHandler.TreeListControls[listName];
                }
                if (listType == null)
                {
                    //стандартный список
                    if (param == null)
                    {
                        // No form is shown here. The built descriptor feeds a list process that
                        // becomes the next process, and nothing is sent to the output.
                        param = new FormDescriptor();
                        ((INamedFormItem)param).PlainListName = (string)process.Inputs["ParameterString"];
                        if (String.IsNullOrEmpty(param.ListTitle))
                            param.ListTitle = Int.Settings.Base.Get_UserObjectName(((INamedFormItem)param).PlainListName);

                        RaldaVia.Common.Process p = Int.Settings.GEst_Client.List(param);
                        
                        process.NextProcess = p;
                    }
                    else
                    {
                        GEst.UI.StandardListForm list = new GEst.UI.StandardListForm();

                        if (String.IsNullOrEmpty(param.ListTitle))
                            param.ListTitle = Int.Settings.Base.Get_UserObjectName(((INamedFormItem)param).PlainListName);

                        list.ListParams = param;

                        IForm owner = process.Context["Owner"] as IForm;
                        object forceModal = process.Context["ForceModal"];
                        // A missing or non-bool ForceModal value leaves the form modeless; true
                        // also marks the descriptor for modal opening.
                        bool modal = false;
                        if (forceModal is bool)
                        {
                            modal = (bool)forceModal;
                            if (modal)
                                param.OpenInModalMode = true;
                        }
                        object result = VC_Client.Utility.ShowForm(RaldaVia.Client.UserInterface.MainForm.Form, list, owner, modal);
                        o.SendOutput(process, result);
                    }
                }
                else
                {
                    //индивидуальный список
                    object forceModalOjb = process.Context["ForceModal"];
                    bool forceModal = false;
                    if (forceModalOjb is bool)
                        forceModal = (bool)forceModalOjb;

                    IForm owner = process.Context["Owner"] as IForm;

                    // The custom type needs a constructor taking a string list name and a bool
                    // forceModal. The name may be the one taken from the descriptor.
                    GEst.UI.Common.IForm list = (GEst.UI.Common.IForm)listType.InvokeMember("", BindingFlags.CreateInstance, null, null, new object[] { listName, forceModal });
                    if (param == null)
                    {
                        param = new FormDescriptor();
                        ((INamedFormItem)param).PlainListName = listName;
                    }
                    if (String.IsNullOrEmpty(param.ListTitle))
                        param.ListTitle = Int.Settings.Base.Get_UserObjectName(((INamedFormItem)param).PlainListName);
                    // SetField targets a public instance field named ListParams. Any failure is
                    // ignored, so the form still opens without the descriptor.
                    try
                    {
                        listType.InvokeMember("ListParams", BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetField, null, list, new object[] { param });
                    }
                    catch { }

                    o.SendOutput(process, VC_Client.Utility.ShowForm(RaldaVia.Client.UserInterface.MainForm.Form, list, owner, forceModal));
                }
                process.Context.Remove("ParameterString");
            }
            else
                base.HandleProcess(process, o);
        }
    }
}
