namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    /// <summary>
    /// Operation names written to the treasury log with each entry.
    /// </summary>
    public static class LogMode
    {
        public const string Ins = "Ins";
        public const string Edit = "Edit";
        public const string Del = "Del";
    }
}
