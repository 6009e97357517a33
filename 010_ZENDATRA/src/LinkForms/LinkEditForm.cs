/*
 * An edit form derived from j.m that holds just two link boxes and two labels.
 */
using System.Windows.Forms;
using GEst.UI;

namespace LinkForms
{
	public class LinkEditForm : j.m
	{
		private System.ComponentModel.IContainer components;
		private RaldaViaLinkBox linkBox1;
		private RaldaViaLinkBox linkBox2;
		private Label label1;
		private Label label2;
	}
}
