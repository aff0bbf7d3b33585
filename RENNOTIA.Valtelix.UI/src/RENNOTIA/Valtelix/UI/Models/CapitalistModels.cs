/*
 * Two view models pairing a CapitalistDto or one type entry with CodeNameModel data; each property
 * is null until assigned.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class CapitalistViewModel
{
    public CapitalistDto Capitalist { get; set; }
    public IEnumerable<CodeNameModel> CapitalistTypes { get; set; }
}

public class CapitalistTypeViewModel
{
    public CodeNameModel CapitalistType { get; set; }
}
