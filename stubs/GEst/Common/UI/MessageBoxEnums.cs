// Stands in for the framework's message-box enums (GEst.Common.UI), with Windows Forms' values.
namespace GEst.Common.UI
{
    public enum MessageBoxIcon { None = 0, Hand = 16, Error = 16, Stop = 16, Question = 32, Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64, ErrorOnClient = 256 }

    public enum MessageBoxButtons { OK = 0, Ok = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum DialogResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }
}
