using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.Launcher
{
    /// <summary>
    /// Runs client code that opens modal windows (message boxes, dialogs, previews) and closes each
    /// one shortly after it appears, keeping its caption and text.
    /// </summary>
    static class Ui
    {
        public static List<string> CloseWindows(Action action, Func<Form, bool> which = null)
        {
            var seen = new List<string>();
            var closed = new HashSet<Form>();   // a closing window may still be listed at the next tick
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(OpenForms()))
                    if ((which == null ? form.Modal : which(form)) && closed.Add(form))
                    {
                        seen.Add(form.Text + "|" + TextOf(form));
                        form.Close();
                    }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        public static IEnumerable<Form> OpenForms()
        {
            var forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            return forms;
        }

        // a message box keeps its text in a private field
        static string TextOf(Form form)
        {
            string text = "";
            foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                if (field.FieldType == typeof(string))
                    text += field.GetValue(form) + "|";
            return text;
        }
    }
}
