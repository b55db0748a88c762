// Stand-in for the SQL Server that the model was made for: an EF6 provider for Mono.Data.Sqlite.
// EF6's own SQL Server provider writes the SQL; this runs it on SQLite with the few changes SQLite reads otherwise.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace TelmeTix
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // This always reports the SQL Server 2008 token without opening the connection, unlike
            // EF6's SQL Server provider, which reads the server version from the connection.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree commandTree)
        {
            DbCommand sql = SqlProviderServices.Instance.CreateCommandDefinition(manifest, commandTree).CreateCommand();
            string text = Regex.Replace(sql.CommandText, @"\bN'", "'");
            Match top = Regex.Match(text, @"^SELECT TOP \((\d+)\) ");
            if (top.Success)
            {
                text = "SELECT " + text.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            if (text.StartsWith("INSERT ["))
            {
                text = "INSERT INTO [" + text.Substring(8).Replace("\nSELECT", ";\nSELECT");
            }
            SqliteCommand command = new SqliteCommand(text.Replace("@@ROWCOUNT", "changes()").Replace("scope_identity()", "last_insert_rowid()"));
            foreach (SqlParameter p in sql.Parameters)
            {
                command.Parameters.AddWithValue(p.ParameterName, p.Value);
            }
            return CreateCommandDefinition(command);
        }
    }
}
