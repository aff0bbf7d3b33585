/*
 * Request shape for a wage factor item list: the combo-item parameters from ComboItemParamDto plus
 * three optional filters, each left null when the caller does not set it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetWageFactorItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<WageFactorItemDto>?>>
{
    public bool? IsDec { get; set; }
    public bool? IsAmount { get; set; }
    public WageFactorType? Type { get; set; }
}
