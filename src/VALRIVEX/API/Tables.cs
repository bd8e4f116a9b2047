namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Names under which the result sets of a call are filled into its DataSet.
    /// </summary>
    public static class Tables
    {
        public const string StudentMaster = "StudentMaster";
    }
}
