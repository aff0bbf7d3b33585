/*
 * Plain data holder for a ticket's id, subject, number and last response date.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class TicketServiceModel
    {
        public long Id { get; set; }
        public string? Subject { get; set; }
        public string? Number { get; set; }
        public string? LastResponseDate { get; set; }
    }
}
