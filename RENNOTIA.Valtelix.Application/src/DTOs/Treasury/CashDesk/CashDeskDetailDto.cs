/*
 * Adds the desk's linked users, as code-name pairs, to the cash desk fields.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;

public class CashDeskDetailDto : CashDeskDto
{
    public IEnumerable<CodeNameModel> Users { get; set; }= [];
}
