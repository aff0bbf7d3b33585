using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store;

/// <summary>
/// A default summary text offered on invoice items, stored in Sl_DefaultSummary. IsGeneral is
/// changed on its own, not through insert or update.
/// </summary>
[Table("Sl_DefaultSummary")]
public class DefaultSummary
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public bool IsGeneral { get; set; }

    public DefaultSummary()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public DefaultSummary(string name, short? code)
    {
        Name = name;
        Code = code ?? 0;
    }
}
