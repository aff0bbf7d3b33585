using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A position in the organization chart, stored in HD_OrganizationalPosition.
    /// </summary>
    [Table("HD_OrganizationalPosition")]
    public class OrganizationalPosition
    {
        public OrganizationalPosition(string name, int code)
        {
            Name = name;
            Code = code;
        }

        public int Code { get; set; }
        public string Name { get; set; }
    }
}
