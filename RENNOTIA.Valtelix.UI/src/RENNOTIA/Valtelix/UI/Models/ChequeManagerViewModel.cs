/*
 * One form model: a date string and a print-after-save flag.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class ChequeManagerViewModel
{
    public string Dates { get; set; }
    public bool PrintAfterSave { get; set; }
}
