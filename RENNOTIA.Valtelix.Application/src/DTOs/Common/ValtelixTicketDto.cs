/*
 * Counts tickets in total, answered and unanswered, with a creation date kept as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class ValtelixTicketDto
    {
        public int CountAnswer { get; set; }
        public int CountNoAnswer { get; set; }
        public int CountTicket { get; set; }
        public string? CreateDate { get; set; }
    }
}
