// Stand-in for the maker's data-access library `dal`, which is not published: runs the named
// stored procedure on MariaDB through MySqlConnector. "[Schema].[Name]" is `schema`.`Name`
// (an unqualified name is in `dbo`; a name longer than MariaDB's 64 characters is cut to 64); arguments are matched to the declared parameters by
// name, a declared parameter that the caller did not add gets NULL, output values are copied
// back into the SpParameters, and table-valued parameters go in as a JSON array of rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MySqlConnector;
using Newtonsoft.Json;

namespace dal
{
    public class CommandExecutor
    {
        private readonly string connectionString;
        private MySqlConnection transactionConnection;
        private MySqlTransaction transaction;

        public CommandExecutor(string connectionString, bool flag = true)
        {
            this.connectionString = new MySqlConnectionStringBuilder(connectionString) { AllowUserVariables = true }.ConnectionString;
        }

        public int ExecuteDataSet(CommandType commandType, string procedureName, DataSet dataSet, string[] tableNames, SpParameters parameters)
        {
            return Run(procedureName, parameters, command =>
            {
                DataSet filled = new DataSet();
                int rows = new MySqlDataAdapter(command).Fill(filled);
                for (int i = 0; filled.Tables.Count > 0; i++)
                {
                    DataTable table = filled.Tables[0];
                    filled.Tables.Remove(table);
                    string name = tableNames != null && i < tableNames.Length ? tableNames[i] : "Table" + (i == 0 ? "" : i.ToString());
                    table.TableName = dataSet.Tables.Contains(name) ? "Table" + dataSet.Tables.Count : name;
                    dataSet.Tables.Add(table);
                }
                return rows;
            });
        }

        public DataTable ExecuteDataTable(CommandType commandType, string procedureName, SpParameters parameters = null)
        {
            DataSet dataSet = new DataSet();
            ExecuteDataSet(commandType, procedureName, dataSet, null, parameters);
            return dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
        }

        public int ExecuteDBQuery(CommandType commandType, string procedureName, SpParameters parameters)
        {
            return Run(procedureName, parameters, command => command.ExecuteNonQuery());
        }

        public object ExecuteScalar(CommandType commandType, string procedureName, SpParameters parameters)
        {
            return Run(procedureName, parameters, command => command.ExecuteScalar());
        }

        public void BeginTransaction()
        {
            transactionConnection = new MySqlConnection(connectionString);
            transactionConnection.Open();
            transaction = transactionConnection.BeginTransaction();
        }

        public int ExecuteDBQueryTransaction(CommandType commandType, string procedureName, SpParameters parameters)
        {
            return ExecuteDBQuery(commandType, procedureName, parameters);
        }

        public void CommitTransaction()
        {
            EndTransaction(true);
        }

        public void RollBackTransaction()
        {
            EndTransaction(false);
        }

        private void EndTransaction(bool commit)
        {
            if (transaction == null)
                return;
            if (commit)
                transaction.Commit();
            else
                transaction.Rollback();
            transactionConnection.Dispose();
            transaction = null;
            transactionConnection = null;
        }

        private T Run<T>(string procedureName, SpParameters parameters, Func<MySqlCommand, T> execute)
        {
            string[] parts = procedureName.Split('.').Select(p => p.Trim().Trim('[', ']', '`').Trim()).Where(p => p.Length > 0).ToArray();
            string schema = parts.Length > 1 ? parts[parts.Length - 2].ToLowerInvariant() : "dbo";
            string name = parts[parts.Length - 1];
            if (name.Length > 64)
                name = name.Substring(0, 64); // MariaDB keeps at most 64 characters of a name
            List<SpParameters.Parameter> given = parameters == null ? new List<SpParameters.Parameter>() : parameters.Items;

            MySqlConnection connection = transactionConnection ?? new MySqlConnection(connectionString);
            try
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                var declared = new List<KeyValuePair<string, string>>();
                using (var lookup = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
                    "WHERE SPECIFIC_SCHEMA = @schema AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", connection, transaction))
                {
                    lookup.Parameters.AddWithValue("@schema", schema);
                    lookup.Parameters.AddWithValue("@name", name);
                    using (var reader = lookup.ExecuteReader())
                        while (reader.Read())
                            declared.Add(new KeyValuePair<string, string>(reader.GetString(0), reader.GetString(1)));
                }

                SpParameters.Parameter extra = given.FirstOrDefault(p => !declared.Any(d => parameters.Find(d.Key) == p));
                if (extra != null && declared.Count > 0)
                    throw new ArgumentException("Procedure or function " + schema + "." + name + " has no parameter named " + extra.Name + ".");

                var command = new MySqlCommand { Connection = connection, Transaction = transaction };
                var sql = new StringBuilder();
                var arguments = new List<string>();
                var outputs = new List<KeyValuePair<SpParameters.Parameter, string>>();
                for (int i = 0; i < declared.Count; i++)
                {
                    SpParameters.Parameter parameter = parameters == null ? null : parameters.Find(declared[i].Key);
                    object value = parameter == null || parameter.Value == null ? DBNull.Value
                        : parameter.Structured ? JsonConvert.SerializeObject(parameter.Value) : parameter.Value;
                    command.Parameters.AddWithValue("@p" + i, value);
                    if (declared[i].Value == "IN")
                    {
                        arguments.Add("@p" + i);
                        continue;
                    }
                    sql.Append("SET @o" + i + " = @p" + i + "; ");
                    arguments.Add("@o" + i);
                    if (parameter != null && parameter.Direction != ParameterDirection.Input)
                        outputs.Add(new KeyValuePair<SpParameters.Parameter, string>(parameter, "@o" + i));
                }
                sql.Append("CALL `" + schema + "`.`" + name + "`(" + string.Join(", ", arguments) + ")");
                command.CommandText = sql.ToString();
                T result = execute(command);

                if (outputs.Count > 0)
                {
                    using (var read = new MySqlCommand("SELECT " + string.Join(", ", outputs.Select(o => o.Value)), connection, transaction))
                    using (var reader = read.ExecuteReader())
                    {
                        reader.Read();
                        for (int i = 0; i < outputs.Count; i++)
                            outputs[i].Key.Value = reader.GetValue(i);
                    }
                }
                return result;
            }
            finally
            {
                if (transactionConnection == null)
                    connection.Dispose();
            }
        }
    }
}
