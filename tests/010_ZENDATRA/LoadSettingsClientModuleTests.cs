using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.UI;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using Tests.Launcher;
using Xunit;
using ZENDATRA.Client;
using ZENDATRA.Entities;

namespace Tests.ZendatraClient
{
    /// <summary>
    /// 010's client module and forms, started through the client starter as 017 starts them.
    /// </summary>
    [Collection("client UI")]
    public class LoadSettingsClientModuleTests : IDisposable
    {
        readonly ClientStarter starter = new ClientStarter(true);

        public LoadSettingsClientModuleTests()
        {
            starter.AddClientModule(new ZENDATRA.Client.SchemaClientStarter(starter));
            starter.Start();
            starter.RegisterObjectType(ENTITIES._Entity, typeof(ENTITIES));
        }

        public void Dispose()
        {
            starter.Stop(false);
            foreach (Form form in Ui.OpenForms())
                form.Close();
        }

        /// <summary>Runs the process and answers the data form it opened, closing its window.</summary>
        static RaldaViaDataForm Open(string processName, object data)
        {
            ClientModulesProcessor.Run(new RaldaVia.Common.Process(processName, data));
            Form host = Ui.OpenForms().Last();
            var form = host.Controls.OfType<RaldaViaDataForm>().Single();
            host.Close();
            return form;
        }

        [Fact]
        public void OpenFormCommandOpensEachEntitysForm()
        {
            Assert.IsType<FilePatternForm>(Open("COMMAND_OPEN_FORM", BaseObject.GetInstance(FILE_PATTERN._Entity, true)));
            Assert.IsType<VerificationPatternForm>(Open("COMMAND_OPEN_FORM", BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true)));
            Assert.IsType<LoadSettingsForm>(Open("COMMAND_OPEN_FORM", BaseObject.GetInstance(LOAD_SETTINGS._Entity, true)));
            Assert.IsType<LoadSettingsPatternsForm>(Open("COMMAND_OPEN_FORM", BaseObject.GetInstance(LOAD_SETTINGS_PATTERNS._Entity, true)));
            Assert.IsType<IntegrationQueueForm>(Open("COMMAND_OPEN_FORM", BaseObject.GetInstance(INTEGRATION_QUEUE._Entity, true)));
            Assert.IsType<IntegrationQueueHistoryForm>(Open("COMMAND_OPEN_FORM", BaseObject.GetInstance(INTEGRATION_QUEUE_HISTORY._Entity, true)));
        }

        [Fact]
        public void FormShowsAndWritesBackTheObjectsFields()
        {
            var queue = (INTEGRATION_QUEUE)BaseObject.GetInstance(INTEGRATION_QUEUE._Entity, true);
            queue.Name.Value = "Очередь 1";
            var form = new IntegrationQueueForm { Data = queue };
            var name = (DbcTextBox)form.Controls.Find("NameDbcTextBox", true).Single();
            Assert.Equal("Очередь 1", name.Text);
            name.Text = "Очередь 2";
            Assert.Equal("Очередь 2", queue.Name.Value);
            Assert.True(form.IsDirty);
        }

        [Fact]
        public void QueueStateIsChosenAmongItsValuesAndHistoryRecordFieldsAreWritten()
        {
            var queue = (INTEGRATION_QUEUE)BaseObject.GetInstance(INTEGRATION_QUEUE._Entity, true);
            var queueForm = new IntegrationQueueForm { Data = queue };
            var state = (DbcComboBoxTbl)queueForm.Controls.Find("StateDbcComboBoxTbl", true).Single();
            Assert.Equal(new object[] { "0", "1" }, state.Items.Cast<object>());
            state.SelectedIndex = 1;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(state, new object[] { EventArgs.Empty });
            Assert.Equal(INTEGRATION_QUEUE._State._1, queue.State.Value);

            // the object 005 registers for the history entity has none of the form's properties: its attributes are bound
            BaseObject record = BaseObject.GetInstance(INTEGRATION_QUEUE_HISTORY._Entity, true);
            record.SetAttribute("Name", "Очередь");
            var historyForm = new IntegrationQueueHistoryForm { Data = record };
            Assert.Equal("Очередь", historyForm.Controls.Find("NameDbcTextBox", true).Single().Text);
            historyForm.Controls.Find("TimeOutZENDATRANumBox", true).Single().Text = "30";
            Assert.Equal(30, record.Fields["TimeOut"].Value);
        }

        [Theory]
        [InlineData("123", "Паттерн прошел проверку.")]
        [InlineData("123a", "Паттерн не прошел проверку.")]
        public void TestRegexButtonPassesOnlyAWholeMatch(string text, string answer)
        {
            var pattern = (FILE_PATTERN)BaseObject.GetInstance(FILE_PATTERN._Entity, true);
            pattern.Pattern.Value = @"\d+";
            var form = new FilePatternForm { Data = pattern };
            form.Controls.Find("TestText", true).Single().Text = text;
            var click = typeof(FilePatternForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            var shown = Ui.CloseWindows(() => click.Invoke(form, new object[] { null, EventArgs.Empty }));
            Assert.Contains("|" + answer + "|", shown.Single());
        }

        [Fact]
        public void TestRegexButtonFailsAnInvalidPattern()
        {
            var pattern = (FILE_PATTERN)BaseObject.GetInstance(FILE_PATTERN._Entity, true);
            pattern.Pattern.Value = @"\d+(";
            var form = new FilePatternForm { Data = pattern };
            form.Controls.Find("TestText", true).Single().Text = "123";
            var click = typeof(FilePatternForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            var shown = Ui.CloseWindows(() => click.Invoke(form, new object[] { null, EventArgs.Empty }));
            Assert.Contains("|Паттерн не прошел проверку.|", shown.Single());
        }

        [Fact]
        public void PatternPickerAddsTheChosenPatternToTheSettings()
        {
            var settings = (LOAD_SETTINGS)BaseObject.GetInstance(LOAD_SETTINGS._Entity, true);
            var form = new LoadSettingsForm { Data = settings };
            var list = (DbcListView2)form.Controls.Find("LoadSettingsPatternssDbcListView2", true).Single();
            Apartment.Root.Add(BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true));   // a stored pattern
            Ui.CloseWindows(() => list.Add(), f =>
            {
                var rows = (f as StandardListForm)?.Controls.OfType<ListView>().Single();
                if (rows != null && rows.Items.Count > 0)
                {
                    rows.Items[0].Selected = true;
                    ((StandardListForm)f).Choose();
                }
                return false;
            });
            var added = (LOAD_SETTINGS_PATTERNS)settings.LoadSettingsPatternss.Single();
            Assert.NotNull(added.VerificationPattern);
            Assert.Single(list.Items);
            Assert.True(form.IsDirty);
        }

        [Fact]
        public void PatternPickersClosedWithoutAChoiceAddNoRow()
        {
            var settings = (LOAD_SETTINGS)BaseObject.GetInstance(LOAD_SETTINGS._Entity, true);
            var settingsForm = new LoadSettingsForm { Data = settings };
            Ui.CloseWindows(() => ((DbcListView2)settingsForm.Controls.Find("LoadSettingsPatternssDbcListView2", true).Single()).Add());
            Assert.Empty(settings.LoadSettingsPatternss);
            Assert.False(settingsForm.IsDirty);

            var pattern = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true);
            var patternForm = new VerificationPatternForm { Data = pattern };
            Ui.CloseWindows(() => ((DbcListView2)patternForm.Controls.Find("FilePatternsDbcListView2", true).Single()).Add());
            Assert.Empty(pattern.FilePatterns);
            Assert.False(patternForm.IsDirty);
        }

        [Fact]
        public void HistoryCommandsShowTheChangesAndOpenTheRecordedObjectsForm()
        {
            var queue = (INTEGRATION_QUEUE)BaseObject.GetInstance(INTEGRATION_QUEUE._Entity, true);
            queue.Name.Value = "Очередь";
            Apartment.Root.Add(queue);   // a stored queue
            var type = (ENTITIES)BaseObject.GetInstance(ENTITIES._Entity, true);
            type.EntName.Value = INTEGRATION_QUEUE._Entity;
            BaseObject record = BaseObject.GetInstance(INTEGRATION_QUEUE_HISTORY._Entity, true);
            record.SetAttribute("EntityType", type);
            record.SetAttribute("IntegrationQueueID", queue.PrimaryKey);

            var commands = record.GetCommands(null, GEst.CommandsRequestType.All).OfType<ProcessCommand>().Select(c => c.ProcessName).ToList();
            Assert.Equal(new[] { "ShowChangesetDetails", "ShowHistoryForm" }, commands);
            var changes = Open("ShowChangesetDetails", record);
            Assert.IsType<AutoDataForm>(changes);
            Assert.True(changes.ForceReadOnly);
            var actual = Open("ShowHistoryForm", record);
            Assert.Same(queue, Assert.IsType<IntegrationQueueForm>(actual).Data);
        }
    }
}
