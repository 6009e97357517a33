/*
 * Declares a settings form derived from j.m with four data-bound text boxes, a check box, two
 * VCListViewTT lists, four labels and two panels. Only fields appear here.
 */
using System.Windows.Forms;
using GEst.UI;

namespace ListForms
{
	public class ListSettingsForm : j.m
	{
		private System.ComponentModel.IContainer components;
		private DbcTextBox dbcTextBox1;
		private DbcTextBox dbcTextBox2;
		private DbcTextBox dbcTextBox3;
		private DbcCheckBox dbcCheckBox1;
		private DbcTextBox dbcTextBox4;
		private VCListViewTT listView1;
		private VCListViewTT listView2;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Panel panel1;
		private Panel panel2;
	}
}
