/*
 * Windows Forms form, derived from PriteTra.UI.BaseForm and implementing its object change
 * notification tracker interface, that holds a check box, group box, panel, embedded list form and
 * a toolbar with two buttons, a text box and a separator.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WELTELIN.Client;
namespace ObjectTracking
{
    public class ObjectTrackingForm : PriteTra.UI.BaseForm, PriteTra.UI.Interfaces.IObjectChangeNotificationTracker
    {
        private CheckBox checkBox;
        private IContainer components;
        private GroupBox groupBox;
        private PriteTra.UI.StandardListForm listForm;
        private Panel panel;
        private ToolStrip toolStrip;
        private ToolStripButton firstToolStripButton;
        private ToolStripButton secondToolStripButton;
        private ToolStripTextBox toolStripTextBox;
        private ToolStripSeparator toolStripSeparator;
    }
}
