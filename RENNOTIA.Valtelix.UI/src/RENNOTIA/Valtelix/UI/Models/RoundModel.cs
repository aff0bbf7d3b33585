/*
 * Holds a nullable string value and a status flag; no logic.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class RoundModel
{
    public string? RoundValue { get; set; }
    public bool RoundStatus { get; set; }
}
