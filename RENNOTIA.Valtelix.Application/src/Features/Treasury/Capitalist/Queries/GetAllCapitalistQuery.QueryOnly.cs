/*
 * Request for a paged, filtered and sorted list of capitalists. FilterModel supplies Filter, Sort
 * and PageNo, which the handler forwards unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetAllCapitalistQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CapitalistHeaderDto?>>>
{
}
