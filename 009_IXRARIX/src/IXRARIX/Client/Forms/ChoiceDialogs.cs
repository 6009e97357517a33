// Dialogs that the modules show to let the user choose or enter one thing before a process runs; no
// file held them. Each is a plain Windows Forms dialog with the members its callers use.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    /// <summary>One button per way of doing a job (Economist: how an act or protocol is made);
    /// ReturnValue is 0 for the main button, then 1, 2, ... for the others in their order.</summary>
    public class ButtonsForm : SimpleDialogBase
    {
        public int ReturnValue { get; private set; }

        public ButtonsForm(string title, string mainButton, string[] otherButtons)
        {
            Text = title;
            AddChoice(mainButton, 0);
            for (int i = 0; i < otherButtons.Length; i++)
                AddChoice(otherButtons[i], i + 1);
            AddButtons();
            Controls.Remove(AcceptButton as Control);
        }

        void AddChoice(string text, int value)
        {
            AddRow(null, new Button { Text = text, DialogResult = DialogResult.OK }).Click += delegate { ReturnValue = value; };
        }
    }

    /// <summary>Asks for the code of a new dictionary entry (Dictionaries: a new expert or MO), offering the next free one.</summary>
    public class CustomNumberForm : SimpleDialogBase
    {
        readonly TextBox number;

        public CustomNumberForm()
            : this(string.Empty, "Введите номер", "Номер")
        {
        }

        public CustomNumberForm(string text, string caption)
            : this(string.Empty, text, caption)
        {
        }

        public CustomNumberForm(string number, string text, string caption)
        {
            Text = caption;
            AddRow(null, new Label { Text = text });
            this.number = AddRow(caption, new TextBox { Text = number });
            AddButtons();
        }

        public string Number
        {
            get { return number.Text.Trim(); }
        }
    }

    /// <summary>Asks for the flags of a policy pack request sent by hand (ManagePolicyPacks: A08); Mask has a bit per flag.</summary>
    public class SelectFlagForm : SimpleDialogBase
    {
        readonly CheckedListBox flags;

        public SelectFlagForm()
        {
            Text = "Выберите признаки";
            flags = AddRow(null, new CheckedListBox { Height = 90 });
            for (int i = 0; i < 8; i++)
                flags.Items.Add("Признак " + (i + 1));
            AddRow(null, new Label());
            AddRow(null, new Label());
            AddButtons();
        }

        public int Mask
        {
            get
            {
                int mask = 0;
                foreach (int index in flags.CheckedIndices)
                    mask |= 1 << index;
                return mask;
            }
        }
    }

    /// <summary>Lets the user tick some of the given objects (ReportMenu, ReportUnload: report templates);
    /// GetSelectedObjects is an array of the list's element type.</summary>
    public class GenericReportTemplateChooseForm : SimpleDialogBase
    {
        readonly CheckedListBox items;
        readonly Type elementType;

        public GenericReportTemplateChooseForm(IList objects)
        {
            Text = "Выберите шаблоны";
            items = AddRow(null, new CheckedListBox { Height = 150 });
            foreach (object item in objects)
                items.Items.Add(item, true);
            Type type = objects.GetType();
            elementType = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
            for (int i = 0; i < 5; i++)
                AddRow(null, new Label());
            AddButtons();
        }

        public object GetSelectedObjects
        {
            get
            {
                Array selected = Array.CreateInstance(elementType, items.CheckedItems.Count);
                items.CheckedItems.CopyTo(selected, 0);
                return selected;
            }
        }
    }

    /// <summary>The answers to one quality question group (MedicalExpertise); the chosen answer's fields are edited in place.</summary>
    public class QualityAnswersForm : Form
    {
        public QualityAnswersForm(IList answers, string groupName)
        {
            Text = groupName;
            Size = new System.Drawing.Size(800, 500);
            var answer = new AutoDataForm { Dock = DockStyle.Fill };
            var list = new ListBox { Dock = DockStyle.Left, Width = 250 };
            foreach (object item in answers)
                list.Items.Add(item);
            list.SelectedIndexChanged += delegate { answer.Data = list.SelectedItem; };
            Controls.Add(answer);
            Controls.Add(list);
            if (list.Items.Count > 0)
                list.SelectedIndex = 0;
        }
    }

    /// <summary>Picks one expertise fact out of a list (MedicalExpertise: the case a violation is set on).</summary>
    public class SelectExpertiseFactForm : SimpleDialogBase
    {
        /// <summary>The list the facts are shown in; Filter is the condition they were chosen by.</summary>
        public class SelectionList : ListBox
        {
            public object Filter { get; set; }
        }

        public string Nomenclator { get; set; }
        public string Filter { get; set; }
        public Label InfoLabel { get; private set; }
        public CheckBox AnamnezCheckBox { get; private set; }
        public SelectionList ListPanel { get; private set; }

        public SelectExpertiseFactForm()
        {
            Text = "Выбор";
            InfoLabel = AddRow(null, new Label());
            ListPanel = AddRow(null, new SelectionList { Height = 150 });
            for (int i = 0; i < 5; i++)
                AddRow(null, new Label());
            AnamnezCheckBox = AddRow(null, new CheckBox { Text = "Анамнез" });
            AddButtons();
        }

        /// <summary>Shows the facts and returns the one chosen, or null when cancelled.</summary>
        public object AddToParentSelect(IList facts)
        {
            ListPanel.Items.Clear();
            foreach (object fact in facts)
                ListPanel.Items.Add(fact);
            return ShowDialog() == DialogResult.OK ? ListPanel.SelectedItem : null;
        }
    }

    /// <summary>Picks one object out of a list (ReExpertise: the folder a selection is stored in).</summary>
    public class SelectObjectForm : SimpleDialogBase
    {
        readonly ListBox items;

        public SelectObjectForm(string title, IEnumerable objects)
        {
            Text = title;
            items = AddRow(null, new ListBox { Height = 150 });
            foreach (object item in objects)
                items.Items.Add(item);
            for (int i = 0; i < 5; i++)
                AddRow(null, new Label());
            AddButtons();
        }

        /// <summary>Shows the list and returns the object chosen, or null when cancelled.</summary>
        public object Select()
        {
            return ShowDialog() == DialogResult.OK ? items.SelectedItem : null;
        }
    }
}

namespace IXRARIX.Client.DataForms
{
    /// <summary>The objects offered with check boxes (Economist: the expertise criteria groups of a check);
    /// Result is the checked ones, in their order.</summary>
    public class SelectItemsByCheckForm : Form
    {
        readonly CheckedListBox items = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public SelectItemsByCheckForm(System.Collections.Generic.List<GEst.Common.BaseObject> objects, string caption)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(420, 320);
            foreach (GEst.Common.BaseObject bo in objects)
                items.Items.Add(bo);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(items);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public System.Collections.Generic.List<GEst.Common.BaseObject> Result
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<GEst.Common.BaseObject>(items.CheckedItems)); }
        }
    }
}

namespace IXRARIX.Client
{
    /// <summary>The deny reasons of an expertise type for the chosen items or subitems (MedicalExpertise: "Отметить
    /// нарушение"; a WPF window in its version): the reasons are checked, the selected checked one is the main one;
    /// OK sets them through the view model's SetDenyReasonProcess.</summary>
    public class SchetSluchOffenseWpfForm : SimpleDialogBase, GEst.UI.Common.IForm
    {
        public IXRARIX.Entities.ViewModels.DenyReasonsViewModel ViewModel { get; private set; }
        public object Data { get; set; }
        public object SchemaComponent { get; set; }

        public SchetSluchOffenseWpfForm(IXRARIX.Entities.ViewModels.DenyReasonsViewModel viewModel)
        {
            ViewModel = viewModel;
            Data = viewModel;
            Text = "Нарушения";
            var reasons = AddRow(null, new CheckedListBox { Height = 300, Width = 500, CheckOnClick = true });
            foreach (IXRARIX.Entities.F014_DENY_REASON reason in viewModel.Items)
                reasons.Items.Add(reason, reason.IsSelected);
            reasons.SelectedItem = viewModel.Items.FirstOrDefault(r => r.IsKeySelected);
            AddButtons();
            FormClosing += delegate
            {
                if (DialogResult != DialogResult.OK)
                    return;
                for (int i = 0; i < reasons.Items.Count; i++)
                {
                    var reason = (IXRARIX.Entities.F014_DENY_REASON)reasons.Items[i];
                    reason.IsSelected = reasons.GetItemChecked(i);
                    reason.IsKeySelected = reason.IsSelected && i == reasons.SelectedIndex;
                }
                viewModel.CreateProcess().Run();
            };
        }
    }
}
