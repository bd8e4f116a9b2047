// Stand-in for the maker's data-access library `dal`, which is not published: the database
// kinds that the code names. Every call runs on MariaDB whatever kind is named.
namespace dal
{
    public enum RdbmsType
    {
        MSSQL, MSSql, MSSqlServer, MicroSoftSql, MsSQL, MsSql, MsSqlServer, Mssql, msSql, mssql,
        SQL, SQLClient, SQLOleDB, SQLSERVER, SQLServer, SQlServer, Sql, SqlClient, SqlServer,
        SqlSever, Sqlserver, Sqlsvr, sqlServer, SqlServer2008,
        MySQL, MySql, MySqlDB, PgSql, PostgreSQL, Postgres,
        SQL_SERVER, SqlServer2005
    }
}
