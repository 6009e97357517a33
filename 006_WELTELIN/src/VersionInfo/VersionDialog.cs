/*
 * Windows Forms dialog with two buttons and nine labels, plus a constant naming a version text
 * file, version.txt, whose value is compiled into any code that reads it.
 */
namespace VersionInfo
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class VersionDialog : Form
    {
        private const string VersionFileName = "version.txt";

        private IContainer components;
        private Button button1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Button button2;
    }
}
