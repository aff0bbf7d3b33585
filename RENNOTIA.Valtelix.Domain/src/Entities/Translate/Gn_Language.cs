using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Translate
{
    /// <summary>
    /// A language of the dictionary, stored in table Gn_Language of the ValtelixPlusExtDbApp
    /// database; Name is the short name the translations use as Lang.
    /// </summary>
    [Table("Gn_Language")]
    public class Gn_Language
    {
        public string Name { get; set; } = string.Empty;
        public string? FullName { get; set; }
    }
}
