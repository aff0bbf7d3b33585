using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// A group of detail, cost-center or project accounts, stored in table Tblmoain with its level
    /// (20, 21 or 22) in CodeKol.
    /// </summary>
    [Table("Tblmoain")]
    public class DetailAccountGroup
    {
        public DetailAccountGroup(long code, string? name, string? latinName)
        {
            Code = code;
            Name = name;
            LatinName = latinName;
        }

        public DetailAccountGroup(long code, string? name, string? latinName, DetailAccountLevel level)
            : this(code, name, latinName)
        {
            Level = level;
        }

        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public DetailAccountLevel Level { get; set; }
    }
}
