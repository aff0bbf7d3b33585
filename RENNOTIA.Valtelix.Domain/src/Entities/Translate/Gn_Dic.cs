using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Translate
{
    /// <summary>
    /// One translation of a token (Gn_DicTokens.Code) into language Lang, stored in table Gn_Dic of
    /// the ValtelixPlusExtDbApp database.
    /// </summary>
    [Table("Gn_Dic")]
    public class Gn_Dic
    {
        public string Lang { get; set; } = string.Empty;
        public long TokenCode { get; set; }
        public string Translate { get; set; } = string.Empty;
    }
}
