/*
 * Sets up the module that opens the newer OMS registry forms. GetCommandLinks adds five
 * COMMAND_OPEN_FORM bindings, one per form code, to the list returned by OperationRegistry.msi.
 * The handler at the class's process method acts only on COMMAND_OPEN_FORM: it matches a string
 * taken from the process's business object against those same five codes and picks a form class.
 * It then passes the form and entity to a helper and dispatches a new COMMAND_OPEN_FORM process
 * carrying the form. InitializeModule does nothing, and RefreshOnChange always calls one helper
 * for Monitor and Expertise2.
 */
namespace App.Oms
{
    using System.Collections;
    using System.Collections.Generic;
    using RaldaVia.Common;
    using AppServices;
    using a33c7901f2654939bb6f070d1f1ffc1a;
    using PriteTra.UI.Common;
    using f5cb5d85b07845da8c68fd7c0d6b439b;
    using __nb07967bec68fb5a12ba24090;
    using __nb96969e5d4fe79465884a1a3;
    using RaldaVia.Client;
    using ef97db7496754e2595948316d45cf378;
    using OperationModels;

    /// <summary>
    /// Предоставляет функции модуля для отображения новой формы ОМС.
    /// </summary>
    internal class OmsModule : ClientModuleBase, IClientModule2
    {

        public override void InitializeModule(
            MenuNode commandPlacements,
            Hashtable parameters)
        { }

        public override List<CommandBinding> GetCommandLinks()
        {
            List<CommandBinding> list = OperationRegistry.msi(this);

            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.OMS_SCHET"));
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.TEMP_SCHET"));

            return list;
        }

        public override void __ne273f26b33410ddabbd7a85b(Process dataObject, ProcessOutput output)
        {
            fea46c8157d34f2482a00c4b627a4ae9.msm(dataObject, "Context");

            BusinessObject entity = null;

            // The type check guards the cast below, so a non-BusinessObject result leaves entity
            // null and no form is chosen. mso is called twice, once for the test and once for the
            // cast.
            if (a5100d56fd3d40a3be21c17583bc22f9.mso(dataObject) is BusinessObject)
            {
                entity = (BusinessObject)a5100d56fd3d40a3be21c17583bc22f9.mso(dataObject);
            }
            if (AppServices.DataValueComparer.ldu(ec0f2bba256f48408d8eef62073c023f.msq(dataObject), "COMMAND_OPEN_FORM"))
            {
                IForm view = null;

                if (entity != null)
                {
                    // The comparisons below run in order and the first match wins. A code matching
                    // none of them leaves view null.
                    string s = AppServices.c35423988eec451eb60655051e656a24.msu(entity.__nf84019b96598809b1b04a886);

                    if (AppServices.DataValueComparer.ldu(s, "IES.OMS_SCHET_ZAP"))
                    {
                        view = new er.PatientSluchForm();
                    }
                    else if (AppServices.DataValueComparer.ldu(s, "IES.OMS_SCHET_SLUCH"))
                    {
                        view = new cc.SluchForm();
                    }
                    else if (AppServices.DataValueComparer.ldu(s, "IES.OMS_SCHET_USL"))
                    {
                        view = new c375299485984f6b8106cea645df6831.UslForm();
                    }
                    else if (AppServices.DataValueComparer.ldu(s, "IES.TEMP_SCHET") || AppServices.DataValueComparer.ldu(s, "IES.OMS_SCHET"))
                    {
                        view = new e2662012dc9d4df8966a8a60de751079.RegistryForm();
                    }

                }

                // A null entity or an unmatched code skips opening, but the call after this block
                // still runs.
                if (view != null)
                {
                    AppServices.adu.ac5f17c20d7f4ebf8edb90ddda8c5f19(view, entity);

                    AppServices.afl.nab(dataObject, new Process("COMMAND_OPEN_FORM", view)); // открытие формы
                }

                // This runs for every COMMAND_OPEN_FORM process, with false, whether or not a form
                // was opened.
                AppServices.b677765963104980b407ca4cc6b7a9ec.muc(dataObject, false);
            }
        }

        /// <summary>
        /// entityObject, formPath and state are ignored, so the same two calls, Monitor then
        /// Expertise2, happen on every change.
        /// </summary>
        public void RefreshOnChange(MenuNode placementCollection, BusinessObject entityObject, string formPath, ActionContext state)
        {
            AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(placementCollection, BusinessObject.Monitor);
            AppServices.aeu.e017c2f739d947358f6f71f9c2d3dfe0(placementCollection, BusinessObject.Expertise2);
        }
    }
}
