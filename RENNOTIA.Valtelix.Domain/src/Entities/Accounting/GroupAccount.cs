using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// An account group (the top level of the chart of accounts), stored in table Hesab_Groups.
    /// The code is given by the caller, not generated.
    /// </summary>
    [Table("Hesab_Groups")]
    public class GroupAccount
    {
        public GroupAccount(string? name, string? latinName, long code)
        {
            Name = name;
            LatinName = latinName;
            Code = code;
        }

        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
    }
}
