/*
 * Declares the controls of an edit form derived from j.m: five data-bound text boxes, a data-bound
 * check box, a link box, eight labels, three buttons and one plain text box.
 */
using System.Windows.Forms;
using GEst.UI;

namespace DetailForms
{
	public class DetailEditForm : j.m
	{
		private System.ComponentModel.IContainer components;
		private RaldaViaLinkBox linkBox1;
		private DbcTextBox dbcTextBox1;
		private DbcTextBox dbcTextBox2;
		private DbcTextBox dbcTextBox3;
		private DbcTextBox dbcTextBox4;
		private DbcTextBox dbcTextBox5;
		private DbcCheckBox dbcCheckBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private Button button1;
		/// <summary>
		/// Unlike the Dbc-prefixed boxes, textBox1 is a standard WinForms TextBox.
		/// </summary>
		private TextBox textBox1;
		private Label label8;
		private Button button2;
		private Button button3;
	}
}
