using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Common;
using GEst.UI;
using IXRARIX.Client;
using IXRARIX.Entities;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's forms that no file held: a data form on an IES entity, the choice dialogs the modules read,
    /// and the acts unload form the module opens modally.
    /// </summary>
    [Collection("client UI")]
    public class IesClientFormsTests
    {
        static IesClientFormsTests()
        {
            SchemaEntities.RegisterObjectTypes(new Starter());
        }

        [Fact]
        public void DataFormShowsAndWritesBackTheEntitysFields()
        {
            MKB mkb = MKB.GetInstance(true, new Apartment());
            mkb.MCBCode.Value = "A00";
            var form = new MKBForm { Data = mkb };
            var code = (DbcTextBox)form.Controls.Find("MCBCode", true).Single();
            Assert.Equal("A00", code.Text);
            code.Text = "B01";
            Assert.Equal("B01", mkb.MCBCode.Value);
            Assert.True(form.IsDirty);
        }

        [Fact]
        public void ADateBoxClearedEmptiesItsField()
        {
            var act = MEDICAL_ACT.GetInstance(true, new Apartment());
            act.DateOfPay.Value = new System.DateTime(2026, 2, 10);
            DataBinding.SetValue(act, MEDICAL_ACT.aDateOfPay, "");   // the box's text erased
            Assert.True(act.DateOfPay.IsNull);   // not 0001-01-01, which the act's date order rule compares
        }

        [Fact]
        public void ADateClearedTravelsToTheServerAsCleared()
        {
            var act = MEDICAL_ACT.GetInstance(true, new Apartment());
            act.DateOfPay.Value = new System.DateTime(2026, 2, 10);
            act.DateOfPay.IsNull = true;
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var stream = new System.IO.MemoryStream();
            formatter.Serialize(stream, act);
            stream.Position = 0;
            var sent = (MEDICAL_ACT)formatter.Deserialize(stream);
            Assert.True(sent.DateOfPay.IsAssigned && sent.DateOfPay.IsNull);   // the stored act's date is cleared by its Save
        }

        [Fact]
        public void AFormWhoseSaveThrowsOnClosingWithYesShowsTheErrorStaysOpenAndAsksAgain()
        {
            var form = new CriteriaItemLexemForm { Data = CRITERIA_ITEM_LEXEM.GetInstance(true, new Apartment()) };
            var host = (Form)RaldaVia.Client.Utility.ShowForm(null, form, null, false);
            form.Controls.Find("Condition", true).Single().Text = "x";   // a condition its validation cannot read
            // the window's close, each box it shows answered with the button named
            List<string> Close(string answer) => Ui.CloseWindows(host.Close, f =>
            {
                f.Controls.OfType<Button>().SingleOrDefault(b => b.Text == answer)?.PerformClick();
                return f.Modal;
            });
            Assert.StartsWith("Ошибка|", Close("Yes").Last());   // the question, then the error
            Assert.True(host.Visible);
            Assert.Contains("Сохранить изменения?", Assert.Single(Close("No")));   // asked again
            Assert.False(host.Visible);
        }

        [Fact]
        public void ButtonsFormAnswersThePlaceOfThePressedButton()
        {
            var form = new ButtonsForm("Формирование акта счёта", "Сформировать новый акт с новым именем",
                new[] { "Сформировать новый акт со старым именем", "Сформировать старый акт" });
            DialogResult result = DialogResult.None;
            Ui.CloseWindows(() => result = form.ShowDialog(), f =>
            {
                if (f != form)
                    return false;
                f.Controls.OfType<Button>().Single(b => b.Text == "Сформировать старый акт").PerformClick();
                return false;
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(2, form.ReturnValue);
        }

        [Fact]
        public void TemplateChooserGivesTheTickedObjectsAsAnArrayOfTheListsType()
        {
            MKB first = MKB.GetInstance(true, new Apartment()), second = MKB.GetInstance(true, new Apartment());
            var form = new GenericReportTemplateChooseForm(new List<MKB> { first, second });
            form.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, false);
            Assert.Same(second, ((MKB[])form.GetSelectedObjects).Single());
        }

        [Fact]
        public void UnloadActsFormKeepsTheButtonItWasClosedWith()
        {
            var form = new UnloadActsForm();
            using var host = new Form();
            host.Controls.Add(form);
            host.Show();
            Assert.Equal(DialogResult.Cancel, form.DialogResults);
            form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResults);
            Assert.False(host.Visible);
        }
    }
}
