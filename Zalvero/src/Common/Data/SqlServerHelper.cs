/*
 * Describes how to reach one SQL Server instance, either with Windows integrated security or with
 * a SQL login, and turns that into connection strings and open connections. The constructors fix
 * the mode, and Create picks the matching constructor from an existing connection string.
 * GetConnectionString adds this machine's host name as the workstation id. Static helpers run a
 * scalar query, or a command inside its own transaction, on a connection the caller has already
 * opened.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Zalvero.Common.Data;

#pragma warning disable 618

public class SqlServerHelper : ISqlServerHelper
{
    /// <summary>
    /// The host name is read once at construction and sent as WorkstationID in every connection
    /// string.
    /// </summary>
    private readonly string _hostName = Dns.GetHostName();
    private readonly string _password;
    private readonly string _username;

    /// <summary>
    /// This server-only form uses integrated security and stores no credentials.
    /// </summary>
    public SqlServerHelper(string server)
    {
        Guard.ThrowIfNullOrEmpty(server, "server");
        Server = server;
        IntegratedSecurity = true;
    }

    /// <summary>
    /// This is the SQL login form; an empty password is allowed, but a null one is not.
    /// </summary>
    public SqlServerHelper(string server, string username, string password)
    {
        Guard.ThrowIfNullOrEmpty(server, "server");
        Guard.ThrowIfNullOrEmpty(username, "username");
        Guard.ThrowIfNull(password, "password");
        Server = server;
        _username = username;
        _password = password;
    }

    public string Server { get; }

    public bool IntegratedSecurity { get; }

    public string Username
    {
        // Username is only defined for SQL logins; reading it under integrated security throws
        // InvalidOperationException.
        get
        {
            if (IntegratedSecurity)
            {
                throw new InvalidOperationException("Using integrated security");
            }

            return _username;
        }
    }

    /// <summary>
    /// PersistSecurityInfo is on, so an opened connection's ConnectionString still contains the
    /// password. Credentials are read only in the SQL-login branch, which keeps the Username guard
    /// from firing.
    /// </summary>
    public string GetConnectionString(string databaseName, bool connectionPooling)
    {
        var builder = new SqlConnectionStringBuilder
        {
            WorkstationID = _hostName,
            DataSource = Server,
            Pooling = connectionPooling,
            PersistSecurityInfo = true,
            InitialCatalog = databaseName
        };
        if (IntegratedSecurity)
        {
            builder.IntegratedSecurity = true;
        }
        else
        {
            builder.UserID = Username;
            builder.Password = _password;
        }

        return builder.ToString();
    }

    /// <summary>
    /// The caller owns the returned open connection and must dispose of it.
    /// </summary>
    public SqlConnection OpenConnection(string databaseName, bool connectionPooling)
    {
        var connection = new SqlConnection(GetConnectionString(databaseName, connectionPooling));
        connection.Open();
        return connection;
    }

    public bool DatabaseExists(string databaseName)
    {
        throw new NotSupportedException("Replace SMO");
    }

    public ReadOnlyCollection<string> DatenbankNamen()
    {
        throw new NotSupportedException("Replace SMO");
    }

    public bool IsReadOnly(string databaseName)
    {
        throw new NotSupportedException("Replace SMO");
    }

    public void RunScript(string sql)
    {
        throw new NotSupportedException("Replace SMO");
    }

    public void MakeSql2005Compatible(string databaseName)
    {
        throw new NotSupportedException("Replace SMO");
    }

    public static int GetIntScalar(SqlConnection conn, string commandString)
    {
        return GetIntScalar(conn, null, commandString);
    }

    /// <summary>
    /// The first column of the first row is converted with Convert.ToInt32. No rows (null) gives 0,
    /// while a DBNull result throws InvalidCastException. transaction may be null to run without
    /// one.
    /// </summary>
    public static int GetIntScalar(SqlConnection conn, SqlTransaction transaction, string commandString)
    {
        using var cmd = conn.CreateCommand();
        cmd.CommandText = commandString;
        cmd.Transaction = transaction;
        return Convert.ToInt32(cmd.ExecuteScalar());
    }

    public static void ExecuteNonQuery(SqlConnection connection, string commandText)
    {
        Guard.ThrowIfNull(connection, "connection");
        Guard.ThrowIfNullOrEmpty(commandText, "commandText");
        // The command runs in a RepeatableRead transaction of its own, so the connection must be
        // open and must not already have an active transaction.
        using var transaction = connection.BeginTransaction(IsolationLevel.RepeatableRead);
        try
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.Transaction = transaction;
                cmd.ExecuteNonQuery();
            }
            transaction.Commit();
        }
        catch (SqlException ex)
        {
            // Error 1205 means this session was chosen as a deadlock victim, and the server has
            // already rolled the transaction back. Only other SQL errors are rolled back here
            // before rethrowing.
            if (ex.Number != 1205)
            {
                transaction.Rollback();
            }
            throw;
        }
        catch (Exception)
        {
            transaction.Rollback();
            throw;
        }
    }

    public static ISqlServerHelper Create(string connectionString)
    {
        Guard.ThrowIfNullOrEmpty(connectionString, "connectionString");
        return Create(new SqlConnectionStringBuilder(connectionString));
    }

    public static ISqlServerHelper Create(SqlConnectionStringBuilder connectionString)
    {
        Guard.ThrowIfNull(connectionString, "connectionString");
        // Chooses the constructor by IntegratedSecurity; only DataSource and the credentials carry
        // over, not the catalog or any other setting.
        if (connectionString.IntegratedSecurity)
        {
            return new SqlServerHelper(connectionString.DataSource);
        }

        return new SqlServerHelper(connectionString.DataSource, connectionString.UserID,
            connectionString.Password);
    }

    /// <summary>
    /// The factory is looked up by invariant name on each access, and GetFactory throws if that
    /// provider is not registered.
    /// </summary>
    public static DbProviderFactory ProviderFactory => DbProviderFactories.GetFactory("System.Data.SqlClient");

    /// <summary>
    /// Each access returns a new MsSqlDialect.
    /// </summary>
    public static SqlDialect Dialect => new MsSqlDialect();

    public static Encoding SqlBinaryEncoding => Encoding.UTF7;
}
