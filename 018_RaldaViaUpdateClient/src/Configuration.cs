/*
 * Loads the updater's settings once from appSettings and exposes them as static read-only
 * properties. It also keeps a registry that maps handler names from the manifest to the objects
 * that apply and roll back each item. The static constructor runs on first access to any member:
 * it sets defaults and then calls Create, so every value is fixed before a caller reads it. Folder
 * settings are resolved against the entry assembly's directory, and the temp folder is created
 * when absent. Whether ServerAddress is set later decides between the HTTP and the remoting
 * client.
 */
namespace RaldaVia.Update.Client {
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using System.Resources;
    using Properties;

    public static class Configuration {
        // Methods
        static Configuration() {
            // These are defaults that Create replaces only when DefaultCulture or
            // DownloadBlockSize is set, so an absent setting leaves them in place.
            Configuration.defaultCulture = CultureInfo.CurrentCulture;
            Configuration.downloadBlockSize = 0x20000;
            // Create's return value is ignored. An exception thrown inside Create escapes the
            // static constructor, so the first access to Configuration fails with a
            // TypeInitializationException wrapping it.
            Create();
        }
        /// <summary>
        /// GetHandler matches names with the dictionary's default case-sensitive comparer, so a
        /// manifest item must use exactly one of these four strings.
        /// </summary>
        private static void AddDefaultItemHandlers() {
            Configuration.updateItemHandlers.Add("FileUpdate", new FileUpdateHandler());
            Configuration.updateItemHandlers.Add("FileDelete", new FileDeleteHandler());
            Configuration.updateItemHandlers.Add("DBUpdate", new DBUpdateHandler());
            Configuration.updateItemHandlers.Add("XmlUpdate", new XmlUpdateHandler());
        }
        private static object Create() {
            // Relative folder settings resolve against this directory, not the working directory.
            // A rooted setting replaces it, because Path.Combine returns the second path when it
            // is rooted. Example: entry assembly in C:\Upd and AppFolder "..\App" give
            // C:\Upd\..\App.
            string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Configuration.appFolder = Path.Combine(path, ConfigurationManager.AppSettings["AppFolder"]);
            if (string.IsNullOrEmpty(Configuration.appFolder) || !Directory.Exists(Configuration.appFolder)) {
                throw new ConfigurationErrorsException(Properties.Resources.Configuration_NoAppFolder);
            }
            string appExecutable = ConfigurationManager.AppSettings["AppExecutable"];
            if (!string.IsNullOrEmpty(appExecutable)) {
                // When AppExecutable is not set this stays null, and MainForm then skips
                // restarting the application.
                Configuration.appExecutable = Path.Combine(Configuration.appFolder, appExecutable);
            }
            Configuration.tempFolder = Path.Combine(path, ConfigurationManager.AppSettings["TempFolder"]);
            if (string.IsNullOrEmpty(Configuration.tempFolder)) {
                throw new ConfigurationErrorsException(Properties.Resources.Configuration_NoTempFolder);
            }
            if (!Directory.Exists(Configuration.tempFolder)) {
                Directory.CreateDirectory(Configuration.tempFolder);
            }
            string downloadBlockSize = ConfigurationManager.AppSettings["DownloadBlockSize"];
            if (!string.IsNullOrEmpty(downloadBlockSize)) {
                // int.Parse throws FormatException on a non-numeric value, which aborts
                // configuration loading.
                Configuration.downloadBlockSize = int.Parse(downloadBlockSize);
            }
            Configuration.connectionString = ConfigurationManager.AppSettings["ConnectionString"];
            Configuration.updateMutexName = ConfigurationManager.AppSettings["UpdateMutexName"];
            Configuration.serverUri = ConfigurationManager.AppSettings["ServerUri"];
            Configuration.updateItemHandlers = new Dictionary<string, IHandler>();
            Configuration.AddDefaultItemHandlers();

            // Подгружаем язык и пробуем определить тип сервера обновлений (Http или .Net Remoting)
            string cultureName = ConfigurationManager.AppSettings["DefaultCulture"];
            if (!string.IsNullOrEmpty(cultureName)) {
                // This affects only the thread running the static constructor, so MainForm applies
                // DefaultCulture again to its own thread and to the update thread.
                Configuration.DefaultCulture = CultureInfo.CreateSpecificCulture(cultureName);
                Thread.CurrentThread.CurrentCulture = Configuration.DefaultCulture;
                Thread.CurrentThread.CurrentUICulture = Configuration.DefaultCulture;
            }

            string serverAddress = ConfigurationManager.AppSettings["ServerAddress"];

            // When ServerAddress is empty or absent, the field stays null and MainForm uses the
            // remoting client at ServerUri.
            if (!string.IsNullOrEmpty(serverAddress)) {
                Configuration.serverAddress = serverAddress;
                return null;
            }

            return null;
        }
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unregistered name instead of
        /// returning null.
        /// </summary>
        public static IHandler GetHandler(string handlerName) {
            return Configuration.updateItemHandlers[handlerName];
        }

        // Properties
        public static string AppExecutable {
            get { return appExecutable; }
        }
        public static string AppFolder {
            get { return Configuration.appFolder; }
        }
        public static string ConnectionString {
            get { return Configuration.connectionString; }
        }
        public static CultureInfo DefaultCulture {
            get { return Configuration.defaultCulture; }
            set { Configuration.defaultCulture = value; }
        }
        public static int DownloadBlockSize {
            get { return Configuration.downloadBlockSize; }
        }
        public static string ServerUri {
            get { return Configuration.serverUri; }
        }
        public static string TempFolder {
            get { return Configuration.tempFolder; }
        }
        public static string UpdateMutexName {
            get { return Configuration.updateMutexName; }
        }
        public static string ServerAddress {
            get { return Configuration.serverAddress; }
        }

        // Fields
        private static string serverAddress;
        private static string appExecutable;
        private static string appFolder;
        private static string connectionString;
        private static CultureInfo defaultCulture;
        private static int downloadBlockSize;
        private static string serverUri;
        private static string tempFolder;
        private static Dictionary<string, IHandler> updateItemHandlers;
        private static string updateMutexName;
    }
}
