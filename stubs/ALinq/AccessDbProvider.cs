// Stand-in for ALinq's Access provider: there is no Jet engine on Linux, so the Access file that
// "Data Source" names (|DataDirectory|\Northwind.mdb) becomes the MariaDB database of the same name
// (Northwind) on the server that the environment variable ALINQ_ACCESS_SERVER names (a MySqlConnector
// connection string without a database). Every connection runs in sql_mode MSSQL, which takes the
// SQL written for Access ([Orders], Select @@IDENTITY From Categories) unchanged.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using ALinq.SqlClient;
using MySqlConnector;

namespace ALinq.Access
{
    public sealed class AccessDbProvider : SqlProvider
    {
        internal override DbConnection CreateConnection(string connection)
        {
            var source = (string)new DbConnectionStringBuilder { ConnectionString = connection }["Data Source"];
            var builder = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("ALINQ_ACCESS_SERVER"))
            {
                Database = Path.GetFileNameWithoutExtension(source.Substring(source.LastIndexOfAny(new[] { '\\', '|' }) + 1))
            };
            var result = new MySqlConnection(builder.ConnectionString);
            result.StateChange += (sender, e) =>
            {
                if (e.CurrentState == ConnectionState.Open)
                    new MySqlCommand("Set sql_mode = 'MSSQL'", result).ExecuteNonQuery();
            };
            return result;
        }
    }
}
