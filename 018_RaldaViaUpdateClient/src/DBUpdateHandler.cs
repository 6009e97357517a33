/*
 * Applies or rolls back a database item by running the SQL script file named by the item's apply
 * or rollback attribute against Configuration.ConnectionString.
 */
namespace RaldaVia.Update.Client {
    using System.Data.SqlClient;
    using System.IO;
    using System.Xml;
    using Properties;

    public sealed class DBUpdateHandler : IHandler {
        // Methods
        public void ApplyItem(string appFolder, string tmpFolder, XmlElement item) {
            string scriptName = item.GetAttribute("apply");
            // GetAttribute returns an empty string, not null, for a missing attribute, so this
            // comparison detects an item without apply.
            if (scriptName == string.Empty) {
                throw new UpdateException(string.Format(Properties.Resources.UpdateItem_NoRequiredAttribute, item.GetAttribute("name"), "apply"));
            }
            this.RunScript(tmpFolder, scriptName);
        }
        public void RollbackItem(string appFolder, string tmpFolder, XmlElement item) {
            string scriptName = item.GetAttribute("rollback");
            if (scriptName == string.Empty) {
                throw new UpdateException(Properties.Resources.UpdateItem_NoRequiredAttribute, new object[] { item.GetAttribute("name"), Properties.Resources.rollback });
            }
            this.RunScript(tmpFolder, scriptName);
        }
        private void RunScript(string tmpFolder, string scriptName) {
            // Script names are relative to the temp folder that holds the unpacked package; an
            // empty folder leaves the name as given.
            if (tmpFolder != string.Empty) {
                scriptName = Path.Combine(tmpFolder, scriptName);
            }
            StreamReader reader = new StreamReader(scriptName);
            string commandText = null;
            try {
                commandText = reader.ReadToEnd();
            }
            finally {
                reader.Close();
            }
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            try {
                // The whole file goes to the server as one command text in a single
                // ExecuteNonQuery call, and the connection is closed in finally even on failure.
                new SqlCommand(commandText, connection).ExecuteNonQuery();
            }
            finally {
                connection.Close();
            }
        }
    }
}
