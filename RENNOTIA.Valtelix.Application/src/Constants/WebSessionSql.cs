using RENNOTIA.Shared.Common.Constants;

namespace RENNOTIA.Valtelix.Application.Constants
{
    /// <summary>
    /// Where the web session rows live: Gn_WebSessions, in the extension database unless sessions
    /// are kept in the local one (WebSessionDBO decides, as for the other session queries).
    /// </summary>
    public static class WebSessionSql
    {
        public static string Table => $"{WebSessionDBO.dbo}.Gn_WebSessions";
    }
}
