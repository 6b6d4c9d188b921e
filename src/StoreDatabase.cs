using System.Configuration;
using System.Data;
using Npgsql;

namespace Cylaza.Mediware.CAS.Domain
{
    /// <summary>
    /// Reads the store database named StoreDb in the config's connection strings.
    /// </summary>
    internal static class StoreDatabase
    {
        /// <summary>
        /// Runs a query whose values come as parameters and returns its rows.
        /// </summary>
        internal static DataTable Fill(string sql, params NpgsqlParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["StoreDb"].ConnectionString))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sql, connection))
            {
                adapter.SelectCommand.Parameters.AddRange(parameters);
                adapter.Fill(table);
            }
            return table;
        }
    }
}
