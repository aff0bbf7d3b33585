/*
 * User record for sync: an integer id, an optional name and row version bytes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.User
{
    public class UserSyncDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public byte[]? RowVersion { get; set; }
    }
}
