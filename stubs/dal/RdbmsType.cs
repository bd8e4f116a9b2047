// Stand-in for the maker's data-access library `dal`, which is not published: the database
// kind that the code names. Every call runs on MariaDB.
namespace dal
{
    public enum RdbmsType
    {
        SqlServer
    }
}
