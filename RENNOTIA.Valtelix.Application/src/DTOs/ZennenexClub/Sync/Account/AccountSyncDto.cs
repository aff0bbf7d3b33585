/*
 * Account record sent in a sync: an integer id, plus an optional name, address, phone and a
 * nullable sex flag.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Account
{
    public class AccountSyncDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? Address { get; set; }
        public string? Phone { get; set; }
        public bool? Sex { get; set; }
    }
}
