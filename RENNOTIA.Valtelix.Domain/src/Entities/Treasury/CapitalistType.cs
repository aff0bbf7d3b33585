using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A kind of capitalist (fund holder), table KHZ_Noee_Tankhahdar. A null code becomes 0, which
    /// tells the repository to take the next free code.
    /// </summary>
    [Table("KHZ_Noee_Tankhahdar")]
    public class CapitalistType
    {
        public CapitalistType(string name, long? code)
        {
            Name = name;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
    }
}
