/*
 * Contract for working with one SQL Server. It exposes the server and login settings, builds
 * connection strings and opens connections per database name, checks databases, lists database
 * names and runs SQL scripts.
 */
using System.Collections.ObjectModel;

namespace Zalvero.Common.Data;

/// <summary>
/// Class for doing something in SQL Server
/// </summary>
public interface ISqlServerHelper
{
    string Server { get; }
    string Username { get; }
    bool IntegratedSecurity { get; }

    string GetConnectionString(string databaseName, bool connectionPooling);

    SqlConnection OpenConnection(string databaseName, bool connectionPooling);

    bool DatabaseExists(string databaseName);

    bool IsReadOnly(string databaseName);

    ReadOnlyCollection<string> DatenbankNamen();

    void RunScript(string sql);

    void MakeSql2005Compatible(string databaseName);
}
