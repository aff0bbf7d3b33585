using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A deleted record kept in the recycle bin (Gn_Recycle_Bin) so it can be recovered; the insert
    /// sets Code and Date.
    /// </summary>
    [Table("Gn_Recycle_Bin")]
    public class Recycle
    {
        /// <param name="moduleId">Module name the record came from, stored in GroupName.</param>
        /// <param name="keyId">Key of the deleted record, stored in KeyValues.</param>
        /// <param name="date">Date of the deleted document.</param>
        /// <param name="username">User who deleted it.</param>
        /// <param name="data">The deleted record as serialized bytes, stored in ImageL1.</param>
        /// <param name="branchCode">Branch of the user, stored in Codeshobeh.</param>
        public Recycle(string moduleId, string keyId, DateTime date, string username, byte[] data, long? branchCode)
        {
            SystemName = moduleId;
            Key = keyId;
            DocumentDate = date;
            Username = username;
            Image = data;
            BranchCode = branchCode;
        }

        public long Code { get; set; }
        public string SystemName { get; set; }
        /// <summary>
        /// Time of deletion, set by the server on insert (RecycleDateM).
        /// </summary>
        public DateTime Date { get; set; }
        public string Key { get; set; }
        public string Username { get; set; }
        public DateTime DocumentDate { get; set; }
        public long? BranchCode { get; set; }
        public byte[] Image { get; set; }
    }
}
