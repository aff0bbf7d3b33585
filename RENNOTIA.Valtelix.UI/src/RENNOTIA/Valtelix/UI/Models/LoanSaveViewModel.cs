/*
 * Carries only the loan type options as CodeNameModel items.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class LoanSaveViewModel
{
    public IEnumerable<CodeNameModel> LoanTypes { get; set; }
}
