using System;
using System.Windows.Forms;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// The error of a process the client ran in the background (ImportClientModule's processing of a PFR pack), shown
		/// to the user.
		/// </summary>
		public static void excFunc(Exception e)
		{
			MessageBox.Show(e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
