/*
 * Module named "WELTELIN" that, on Register, loads the WELTELIN.Server assembly and maps a handler
 * key to WeltelinImportTask in the registry, which Shutdown clears. DetachLocalDatabase reads the
 * Initial Catalog name from the configured connection string. Through the master database of the
 * LocalDB instance in its fixed connection string, it takes that database offline and detaches it,
 * and any failure surfaces as one wrapped exception.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;

using RaldaVia.Configuration;

using WeltelinImport;

namespace App.Weltelin
{
    public class WeltelinModule : ModuleBase
    {
        public WeltelinModule(KernelStarterBase starter) : base(starter)
        {
        }

        public override string GetModuleName()
        {
            return "WELTELIN";
        }

        public override void Shutdown()
        {
            Registry.Clear();
        }

        public override void Register()
        {
            // Assembly.Load throws if the assembly can't be found, and then Register ends before
            // the handler is registered.
            Assembly.Load("WELTELIN.Server");
            Registry.Register(new HandlerKey(GetModuleName(), "LoadWELTELINProcessHandler"), typeof(WeltelinImportTask));
        }

        protected override void InitialDynamicData()
        {
        }

        public override void OnStopped()
        {
        }

        public override void DetachLocalDatabase()
        {
            try
            {
                string connString = ServerSettings.ConnectionString;
                // Spilt String
                string[] connDetail = connString.Split(';');
                string dbname = string.Empty;

                foreach (string detail in connDetail)
                {
                    // The match is case-sensitive on the substring, and the name is the text after
                    // the first '='; "Initial Catalog=MyDb" gives "MyDb", with any surrounding
                    // spaces kept.
                    if (detail.Contains("Initial Catalog"))
                    {
                        string[] connnDBInfo = detail.Split('=');
                        if (connDetail.Length > 1)
                        {
                            dbname = connnDBInfo[1];
                        }
                        else
                        {
                            break;
                        }

                        break;
                    }
                }

                // Detach
                if (dbname != string.Empty)
                {
                    using (SqlConnection conn = new SqlConnection("Data Source=(LocalDB)\\v11.0;Initial Catalog=master;Integrated Security=True"))
                    {
                        conn.Open();
                        // Doubling ']' keeps the name a single bracketed identifier: "a]b" becomes
                        // "[a]]b]".
                        string quotedName = "[" + dbname.Replace("]", "]]") + "]";
                        // ROLLBACK IMMEDIATE rolls back and disconnects other sessions so the
                        // offline step, and the detach after it, don't wait on them.
                        using (SqlCommand command = new SqlCommand(string.Format("ALTER DATABASE {0} SET OFFLINE WITH ROLLBACK IMMEDIATE", quotedName), conn))
                        {
                            command.ExecuteNonQuery();
                        }

                        using (SqlCommand command2 = new SqlCommand("exec sp_detach_db @dbname", conn))
                        {
                            command2.Parameters.AddWithValue("@dbname", dbname);
                            command2.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Parsing, connection and SQL errors alike are rethrown as one Exception that
                // keeps the original as its inner exception.
                throw new Exception("Error: Fail to detach LocalDB file", ex);
            }
        }
    }
}
