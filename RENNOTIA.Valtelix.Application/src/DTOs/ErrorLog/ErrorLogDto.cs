/*
 * Carries an error log entry's request URL and description text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ErrorLog
{
    public class ErrorLogDto
    {
        public string RequestUrl { get; set; }

        public string Description { get; set; }
    }
}
