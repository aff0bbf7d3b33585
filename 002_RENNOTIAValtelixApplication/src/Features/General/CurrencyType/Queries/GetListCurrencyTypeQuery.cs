using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public sealed class GetListCurrencyTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DTOs.General.CurrencyType.CurrencyTypeDto>>>
{
}
