/*
 * Defines a base for database dialects: each one supplies SQL text templates, connection factories
 * and connection-string parsing, and the base runs the shared steps. Checking, dropping and
 * creating a database each open a connection to the dialect's administrative database rather than
 * the target, fill a template with the escaped name and run it. Overloads that take a connection
 * string let the subclass parse it, then pass the parts on. The model transform adds the
 * configured attributes to every Database element and applies the embedded stylesheet for the
 * dialect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;


namespace DBUtils
{
  /// <summary>
  /// Connection details split into parts so that the methods that work on a whole database can
  /// reconnect to another database on the same server.
  /// </summary>
  public class DBConnectionInfo
  {
    public string Server;
    public string DBName;
    public string Login;
    public string Password;
    public bool Sspi;
  }

  public abstract class DBDialectBase
  {
    public const string MSSQL2000 = "MSSQL2000";
    public const string POSTGRE = "POSTGRE";
    public const string ORACLE = "ORACLE";

    public abstract string Name { get; }
    public abstract string ParameterPrefix { get; }
    public abstract string UpdateInsertRecordFormat { get; }
    public abstract string AdministrativeDBName { get; }
    public abstract string CheckDBExistsFormat { get; }
    public abstract string PrepareDropDBFormat { get; }
    public abstract string DropDBFormat { get; }
    public abstract string CreateDBFormat { get; }
    public abstract string PrepareDBCommand { get; }
    public abstract string DefaultCollation { get; }

    /// <summary>
    /// Create replaces this with the caller's dictionary, which may be null, so DoModelTransform
    /// checks for null before reading it.
    /// </summary>
    public Dictionary<string, string> DatabaseAttributes = new Dictionary<string, string>();

    protected DBDialectBase()
    {
    }

    protected abstract DBConnectionInfo ParseConnectionString(string connectionString);

    /// <summary>
    /// The default returns the name unchanged; subclasses double their identifier quote character
    /// so that a name can sit inside the quoted identifier of their templates.
    /// </summary>
    protected virtual string EscapeDBName(string dbName)
    {
      return dbName;
    }

    /// <summary>
    /// Doubles single quotes so that a name can be placed inside a '...' SQL literal, e.g. a'b
    /// becomes a''b; null stays null.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
      return value?.Replace("'", "''");
    }

    public abstract IDbConnection CreateConnection(string connectionString);
    public abstract IDbConnection CreateConnection(string server, string dbName, string login, string password, bool sspi);

    public bool DatabaseExists(string connectionString)
    {
      var info = ParseConnectionString(connectionString);

      return DatabaseExists(info.Server, info.DBName, info.Login, info.Password, info.Sspi);
    }

    /// <summary>
    /// The target may not exist, so the query runs from the administrative database;
    /// Convert.ToInt32 accepts whatever numeric type the provider returns for count(*).
    /// </summary>
    public bool DatabaseExists(string server, string dbName, string login, string password, bool sspi)
    {
      using (var connection = CreateConnection(server, AdministrativeDBName, login, password, sspi))
      {
        connection.Open();
        using (var command = connection.CreateCommand())
        {
          command.CommandText = string.Format(CheckDBExistsFormat, EscapeLiteral(dbName));
          return Convert.ToInt32(command.ExecuteScalar()) > 0;
        }
      }
    }

    public void DropDatabase(string connectionString)
    {
      var info = ParseConnectionString(connectionString);
      DropDatabase(info.Server, info.DBName, info.Login, info.Password, info.Sspi);
    }

    /// <summary>
    /// Name escaping differs by step: the preparation template puts the name in a string literal,
    /// while the drop template puts it in a quoted identifier. Both run on one connection,
    /// preparation first, and preparation is skipped when the template is null or empty.
    /// </summary>
    public void DropDatabase(string server, string dbName, string login, string password, bool sspi)
    {
      using (var connection = CreateConnection(server, AdministrativeDBName, login, password, sspi))
      {
        connection.Open();
        if (!string.IsNullOrEmpty(PrepareDropDBFormat))
        {
          using (var command = connection.CreateCommand())
          {
            command.CommandText = string.Format(PrepareDropDBFormat, EscapeLiteral(dbName));
            command.ExecuteNonQuery();
          }
        }

        using (var command = connection.CreateCommand())
        {
          command.CommandText = string.Format(DropDBFormat, EscapeDBName(dbName));
          command.ExecuteNonQuery();
        }
      }
    }

    public void CreateDatabase(string connectionString, string collation = null)
    {
      var info = ParseConnectionString(connectionString);
      CreateDatabase(info.Server, info.DBName, info.Login, info.Password, info.Sspi, collation);
    }

    /// <summary>
    /// A null collation falls back to DefaultCollation. The setup command needs the new database,
    /// so it runs on a second connection opened after the first has been disposed.
    /// </summary>
    public void CreateDatabase(string server, string dbName, string login, string password, bool sspi, string collation = null)
    {
      using (var connection = CreateConnection(server, AdministrativeDBName, login, password, sspi))
      {
        connection.Open();
        using (var command = connection.CreateCommand())
        {
          command.CommandText = string.Format(CreateDBFormat, EscapeDBName(dbName), collation ?? DefaultCollation);
          command.ExecuteNonQuery();
        }
      }

      if (!string.IsNullOrEmpty(PrepareDBCommand))
      {
        using (var connection = CreateConnection(server, dbName, login, password, sspi))
        {
          connection.Open();
          using (var command = connection.CreateCommand())
          {
            command.CommandText = PrepareDBCommand;
            command.ExecuteNonQuery();
          }
        }
      }
    }

    /// <summary>
    /// Builds the attributes with doc as their owner, so that the static overload can clone them
    /// into the same document.
    /// </summary>
    public string DoModelTransform(XmlDocument doc)
    {
      var atts = new List<XmlAttribute>();
      if (DatabaseAttributes != null)
      {
        foreach (var pair in DatabaseAttributes)
        {
          var att = doc.CreateAttribute(pair.Key);
          att.Value = pair.Value;

          atts.Add(att);
        }
      }

      return DoModelTransform(doc, Name, atts);
    }

    /// <summary>
    /// An attribute is added only when the element has none of that name, so values already in the
    /// model win. Each element gets its own clone, because an attribute node can belong to one
    /// element at a time.
    /// </summary>
    public static string DoModelTransform(XmlDocument doc, string dialect, List<XmlAttribute> databaseAttributes = null)
    {
      if (databaseAttributes != null && databaseAttributes.Count > 0)
      {
        foreach (XmlNode node in doc.SelectNodes("//Database"))
        {
          foreach (var att in databaseAttributes)
          {
            if (node.Attributes.GetNamedItem(att.Name) == null)
            {
              node.Attributes.Append((XmlAttribute)att.CloneNode(true));
            }
          }
        }
      }

      var assembly = Assembly.GetExecutingAssembly();
      // The stylesheet comes from an embedded resource named after the dialect, e.g. POSTGRE loads
      // DBUtils.RaldaVia.Model.POSTGRE.xslt.
      var stm = assembly.GetManifestResourceStream(string.Format("DBUtils.RaldaVia.Model.{0}.xslt", dialect));

      var transform = new System.Xml.Xsl.XslCompiledTransform();
      // TrustedXslt enables script blocks and the document() function, and the resolver lets the
      // stylesheet load external resources.
      transform.Load(System.Xml.XmlReader.Create(stm), System.Xml.Xsl.XsltSettings.TrustedXslt, new System.Xml.XmlUrlResolver());

      using (var writer = new StringWriter(CultureInfo.InvariantCulture))
      {
        // No argument list is passed; the result is the whole text of the output.
        transform.Transform(doc, null, writer);
        return writer.ToString();
      }
    }

    /// <summary>
    /// Only MSSQL2000 and POSTGRE map to a subclass; any other string, ORACLE included, throws.
    /// </summary>
    public static DBDialectBase Create(string dialect, Dictionary<string, string> databaseAttributes = null)
    {
      switch (dialect)
      {
        case MSSQL2000:
          return new DBDialectMSSQL2000() { DatabaseAttributes = databaseAttributes };
        case POSTGRE:
          return new DBDialectPOSTGRE() { DatabaseAttributes = databaseAttributes };
        default:
          throw new Exception(string.Format("Unknown SQL dialect: {0}", dialect));
      }
    }
  }
}
