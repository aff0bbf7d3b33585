using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A branch, stored in Gn_Shobeh; a null code is a new branch whose code the insert assigns.
    /// </summary>
    [Table("Gn_Shobeh")]
    public class Branch
    {
        public Branch(string name, bool isActive, long? detailAccountCode, long? code = null)
        {
            Name = name;
            IsActive = isActive;
            DetailAccountCode = detailAccountCode;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Stored in CodeTafsil.
        /// </summary>
        public long? DetailAccountCode { get; set; }
    }
}
