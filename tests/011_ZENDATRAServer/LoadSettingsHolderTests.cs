using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using GEst.Server;
using RaldaVia.Common;
using Xunit;
using ZENDATRA.Entities;

namespace Tests.ZendatraServer
{
    [Collection("IXRARIX server")]
    public class LoadSettingsHolderTests
    {
        [Fact]
        public void HolderCachesSettingsByNameAndDateAndFindsThemByPattern()
        {
            Apartment.ResetRoot();
            var server = new ApplicationServer(new[] { "ZENDATRA.Server.SchemaServerStarter, ZENDATRA.Server" });
            server.Start();
            try
            {
                var holder = (CachedDataHolder<string, LOAD_SETTINGS>)server.Starter.GetComponent(new ComponentKey("ZENDATRA", "LoadSettingsHolder"));
                Assert.Empty(holder.GetValues());

                // Saved on the server, the settings reach the holder through its notify keys.
                var saved = new List<LOAD_SETTINGS>();
                foreach (var name in new[] { "Daily", "Daily", "Weekly" })
                {
                    var settings = (LOAD_SETTINGS)BaseObject.GetInstance(LOAD_SETTINGS._Entity, true);
                    settings.Name.Value = name;
                    settings.CreateData.Value = new DateTime(2024, 1, 1).AddDays(saved.Count);
                    KernelInsertProcess.Create(settings).Run();
                    saved.Add(settings);
                }

                // Settings sharing a name stay apart by their creation date.
                Assert.Equal(3, holder.GetValues().Count);
                Assert.Same(saved[1], holder.GetValue(string.Format("{0}-{1}", "Daily", saved[1].CreateData.Value)));

                var found = (List<LOAD_SETTINGS>)holder.GetType().GetMethod("FindByRegex").Invoke(holder, new object[] { new ConstOperand("Dai%") });
                Assert.Equal(new[] { "Daily", "Daily" }, found.Select(s => s.Name.Value));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
