/*
 * Extends the inherited report menu editor to handle batch report unload menu items. The toolbar
 * menu click lets the user pick one REPORT_UNLOAD from a modal list and adds a new item under the
 * selected tree node. CloneNodeTags copies a subtree, and its new items point at the same
 * REPORT_UNLOAD as the source. Both paths build the item, wrap it in a ReportItem tree node, set
 * its report type, refresh keys and save the item straight away.
 */
using GEst.Expression;
using GEst.Processes.UI;
using GEst.Processes;
using IXRARIX.Entities;
using System;
using System.Windows.Forms;
using GEst.Common.UI;
using RaldaVia.Client;
using RaldaVia.Entities;

namespace IXRARIX.Client;

public partial class ReportsMenuEditorForm : RaldaVia.Client.ReportsMenuEditorForm
{
    protected override PathsCollection GetRequiredAttributes()
    {
        var paths = base.GetRequiredAttributes();

        // Adds the ReportUnload link of the unload item entity to the attributes the base class
        // requires.
        paths.Add(new Path(new StepAs("IES.REPORT_UNLOAD_MENU_ITEM"), REPORT_UNLOAD_MENU_ITEM.sipReportUnload));

        return paths;
    }

    protected override ReportType GetReportTypeByIndex(int index)
    {
        // Index 7 selects the unload type, and any other index uses the base mapping.
        if (index == (8 - 1))
            return ReportType.REPORT_UNLOAD;
        return base.GetReportTypeByIndex(index);
    }

    protected override ReportType GetReportType(TreeNode node, REPORT_MENU_ITEM rmi)
    {
        return rmi is REPORT_UNLOAD_MENU_ITEM ? ReportType.REPORT_UNLOAD : base.GetReportType(node, rmi);
    }

    protected override void CloneNodeTags(TreeNode node, TreeNode target)
    {
        if (node == null) return;
        TreeNode item = null;
        if (node.Tag != null)
        {
            ReportItem si = (ReportItem)node.Tag;
            // A null IntType is handled as an unload item, and the cast below throws if si.Item is
            // not a REPORT_UNLOAD_MENU_ITEM.
            if (si.IntType == null)
            {
                ReportItem ni = null;
                var rmi = (REPORT_UNLOAD_MENU_ITEM)REPORT_MENU_ITEM.GetInstance("IES.REPORT_UNLOAD_MENU_ITEM", true);
                // Appending the current date and time keeps the copy's name apart from its source.
                rmi.Name.Value = node.Text + DateTime.Now;
                rmi.OrderNum.Value = "999";
                rmi.ReportUnload = ((REPORT_UNLOAD_MENU_ITEM)si.Item).ReportUnload;
                ++groupCount;
                ni = new ReportItem(rmi);
                item = new TreeNode(ni.Name, GetImageIndex(ni.IntType), GetImageIndex(ni.IntType));
                item.Tag = ni;
                target.Nodes.Add(item);
                target.Expand();
                var type = SetReportType(item, ni.Item);
                RefreshKeysfromTree(null, type);
                SaveProcess.Run(rmi);
                
            }
            else
            {
                // The base class copies all other item types, and this method then returns without
                // visiting their children.
                base.CloneNodeTags(node, target);
                return;
            }
        }

        // Children are copied recursively under the node created above.
        foreach (TreeNode t in node.Nodes) CloneNodeTags(t, item);

    }

    private void ReportUnloadToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var pars = new StandardListFormParameters();
        pars.Caption = "Выберите пакетную выгрузку отчета";
        pars.Entity = "IES.REPORT_UNLOAD";
        pars.MultiSelect = false;
        pars.FetchAttributes = new PathsCollection(REPORT_UNLOAD.siaName);
        // MultiSelect is false, so the result is a single REPORT_UNLOAD or null, and null adds
        // nothing.
        var x = OpenListProcess.OpenListModal(pars) as REPORT_UNLOAD;
        if (x != null)
        {
            var rmi = (REPORT_UNLOAD_MENU_ITEM)REPORT_MENU_ITEM.GetInstance("IES.REPORT_UNLOAD_MENU_ITEM", true);
            rmi.Name.Value = x.Name.Value;
            rmi.OrderNum.Value = "999";
            rmi.ReportUnload = x;
            ++groupCount;
            program_changed = true;

            ReportItem ni = new ReportItem(rmi);

            TreeNode newnode = new TreeNode(ni.Name, GetImageIndex(ni.IntType), GetImageIndex(ni.IntType));
            newnode.Tag = ni;
            treeView1.SelectedNode.Nodes.Add(newnode);
            treeView1.SelectedNode.Expand();

            var type = SetReportType(newnode, rmi);
            RefreshKeysfromTree(null, type);
            SaveProcess.Run(rmi);
        }
    }

}
