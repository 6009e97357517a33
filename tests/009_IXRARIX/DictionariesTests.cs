using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's DictionariesClientModule, started by the client starter under its key as the IES schema starter
    /// registers it, on dictionary types and lists stored for the signed-in user's roles.
    /// </summary>
    [Collection("client UI")]
    public class DictionariesTests : IDisposable
    {
        class IesModules : SchemaStarter
        {
            readonly Action store;

            public IesModules(Starter starter, Action store) : base(starter)
            {
                this.store = store;
            }

            public override string Name { get { return "IES"; } }

            public override void BeforeStart()
            {
                SchemaEntities.RegisterObjectTypes(starter);
                store();
            }

            public override void Start()
            {
                starter.AddComponent(new ComponentKey(Name, "DictionariesClientModule"), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.DictionariesClientModule", true));
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        readonly List<BaseObject> stored = new List<BaseObject>();

        public DictionariesTests()
        {
            // the module loads once a process (a second load throws): this test's client loads it anew
            typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.DictionariesClientModule").GetField("isLoaded", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
            var role = new RaldaVia.Entities.ROLES();
            role.RoleName.Value = "NSI";
            var user = (USERS)BaseObject.GetInstance(USERS._Entity, false);
            user.AddRole(role);
            LocalConfiguration.CurrentUser = user;
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter, delegate
            {
                StoreType("1", "Нормативные справочники", "Типы МО", "MO_TYPE", "NSI");
                StoreType("1.1", "Федеральные", "Виды санкций", "SANK_TYPES", "NSI");
                StoreType("1.1", "Федеральные", "Типы тарифов", "SCHET_TARIFF_TYPE", "ADMIN");
            }));
            starter.Start();
        }

        /// <summary>Stores a dictionary type with one list of an IES entity, open to one role.</summary>
        void StoreType(string code, string description, string name, string entity, string roleName)
        {
            var type = (DICTIONARY_TYPE)BaseObject.GetInstance(DICTIONARY_TYPE._Entity, true);
            type.Code.Value = code;
            type.Description.Value = description;
            var list = (DICTIONARY_LIST)type.DictionaryLists.AddNewChild();
            list.Name.Value = name;
            list.Entities = (RaldaVia.Entities.ENTITIES)BaseObject.GetInstance(RaldaVia.Entities.ENTITIES._Entity, false);
            list.Entities.EntName.Value = entity;
            list.Entities.Schema = (RaldaVia.Entities.SCHEMAS)BaseObject.GetInstance(RaldaVia.Entities.SCHEMAS._Entity, false);
            list.Entities.Schema.Name.Value = "IES";
            var listRole = (DICTIONARY_LIST_ROLES)list.DictionaryListRoless.AddNewChild();
            listRole.Roles = new RaldaVia.Entities.ROLES();
            listRole.Roles.RoleName.Value = roleName;
            Store(type, list, listRole);
        }

        /// <summary>Puts the rows into the store, as their saves would.</summary>
        void Store(params BaseObject[] rows)
        {
            foreach (BaseObject bo in rows)
                Apartment.Root.Add(bo);
            stored.AddRange(rows);
        }

        public void Dispose()
        {
            starter.Stop(false);
            foreach (BaseObject bo in stored)
                Apartment.Root.Remove(bo);
            LocalConfiguration.CurrentUser = null;
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);
        }

        static ToolStripMenuItem Item(ToolStripItemCollection items, string text)
        {
            return items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void DictionariesBuildsItsMenuFromTheStoredTypesWithTheListsOfTheUsersRoles()
        {
            var dictionaries = Item(MainForm.Form.MainMenu.Items, "Справочники");
            var normative = Item(dictionaries.DropDownItems, "Нормативные справочники");
            Assert.Equal(new[] { "Типы МО", "Федеральные" }, normative.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // "1.1" under "1"; the list of the role the user lacks is left out
            Assert.Equal(new[] { "Виды санкций" }, Item(normative.DropDownItems, "Федеральные").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void DictionariesOpensItsOwnFormsAndOthersReadOnlyWithoutTheEditFeature()
        {
            var lexem = (F014_DENY_LEXEM)BaseObject.GetInstance(F014_DENY_LEXEM._Entity, true);
            var process = new Process("COMMAND_OPEN_FORM", lexem);
            process.SetParameterValue("Context", "CalcSum");
            ClientModulesProcessor.Run(process);
            Assert.False(process.SendOnServer);
            Assert.IsType<IXRARIX.Client.F014DenyLexemForm>(process.Processes.Single().Object);
            Assert.Equal(1, lexem.LexemType.Value);

            var moType = BaseObject.GetInstance(MO_TYPE._Entity, true);
            process = new Process("COMMAND_OPEN_FORM", moType);
            ClientModulesProcessor.Run(process);
            var form = Assert.IsType<AutoDataForm>(process.Processes.Single().Object);
            Assert.Same(moType, form.Data);
            Assert.True(form.ForceReadOnly);   // neither the administration module nor IsDictionaryEdit
        }

        [Fact]
        public void DictionariesViewHistoryListsTheChangesOfTheRecord()
        {
            var record = (DICTIONARY_BASE)BaseObject.GetInstance(DICTIONARY_BASE._Entity, true);
            var other = (DICTIONARY_BASE)BaseObject.GetInstance(DICTIONARY_BASE._Entity, true);
            var change = (DICTIONARY_BASE_CHANGE)BaseObject.GetInstance(DICTIONARY_BASE_CHANGE._Entity, true);
            change.DictionaryBase = record;
            var otherChange = (DICTIONARY_BASE_CHANGE)BaseObject.GetInstance(DICTIONARY_BASE_CHANGE._Entity, true);
            otherChange.DictionaryBase = other;
            Store(record, other, change, otherChange);
            Assert.Contains("История изменений", record.GetCommands(null, GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name));

            MainForm.Form.Show();
            var process = new Process("ViewHistory", record);
            ClientModulesProcessor.Run(process);
            Assert.False(process.SendOnServer);
            var list = Ui.OpenForms().OfType<GEst.UI.StandardListForm>().Last();
            Assert.Same(change, list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single().Tag);
        }

        [Fact]
        public void DictionariesGivesExpertsTheF004UnloadAndTakesEditingFromAPicker()
        {
            var expert = BaseObject.GetInstance(F004_EXPERT._Entity, true);
            Assert.Contains("Выгрузить справочник F004", expert.GetCommands(null, GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name));
            var moType = BaseObject.GetInstance(MO_TYPE._Entity, true);
            Assert.Empty(moType.GetCommands("Selection", GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name)
                .Intersect(new[] { BaseObject.OpenFormCommandName, BaseObject.NewObjectCommandName, BaseObject.DeleteObjectCommandName }));
        }
    }
}
