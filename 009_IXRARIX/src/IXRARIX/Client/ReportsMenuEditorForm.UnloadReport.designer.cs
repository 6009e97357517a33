using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXRARIX.Client;

partial class ReportsMenuEditorForm
{
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        this.ReportUnloadToolStripMenuItem = new ToolStripMenuItem();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(RaldaVia.Client.ReportsMenuEditorForm));

        this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { this.ReportUnloadToolStripMenuItem } );
        // 
        // ReportUnloadToolStripMenuItem
        // 
        this.ReportUnloadToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ReportUnloadToolStripMenuItem.Image")));
        this.ReportUnloadToolStripMenuItem.Name = "ReportUnloadToolStripMenuItem";
        this.ReportUnloadToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
        this.ReportUnloadToolStripMenuItem.Tag = null;
        this.ReportUnloadToolStripMenuItem.Text = "Пакетная выгрузка отчета";
        this.ReportUnloadToolStripMenuItem.Click += new System.EventHandler(this.ReportUnloadToolStripMenuItem_Click);
    }

    #endregion

    private ToolStripMenuItem ReportUnloadToolStripMenuItem;
}
