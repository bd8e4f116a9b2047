using dal;

namespace BusinessLayer.GALMEVIO.API
{
    /// <summary>
    /// Application-wide setting read by the fee classes: the database kind handed to SpParameters.
    /// </summary>
    public static class App
    {
        public static RdbmsType DBType { get; } = RdbmsType.SqlServer;
    }
}
