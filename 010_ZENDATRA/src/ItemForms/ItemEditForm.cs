/*
 * Declares the controls of an edit form derived from j.m: data-bound text and number boxes, a
 * table combo box, two link boxes and eight labels, with no logic.
 */
using System.Windows.Forms;
using GEst.UI;

namespace ItemForms
{
	public class ItemEditForm : j.m
	{
		private System.ComponentModel.IContainer components;
		private DbcTextBox dbcTextBox1;
		private DbcTextBox dbcTextBox2;
		private DbcNumBox dbcNumBox1;
		private DbcTextBox dbcTextBox3;
		private DbcNumBox dbcNumBox2;
		private RaldaViaLinkBox linkBox1;
		private DbcComboBoxTbl comboBoxTbl1;
		private RaldaViaLinkBox linkBox2;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
	}
}
