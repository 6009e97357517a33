/*
 * Declares an options form derived from j.m with a data-bound text box, two check boxes, a
 * DbcListView2 list, labels, two link labels and a panel.
 */
using System.Windows.Forms;
using GEst.UI;

namespace OptionForms
{
	public class OptionsForm : j.m
	{
		private System.ComponentModel.IContainer components;
		private DbcTextBox dbcTextBox1;
		private DbcCheckBox dbcCheckBox1;
		private DbcCheckBox dbcCheckBox2;
		private DbcListView2 listView1;
		private Label label1;
		private Label label2;
		private LinkLabel linkLabel1;
		private LinkLabel linkLabel2;
		private Panel panel1;
	}
}
