/*
 * Declares a MediatR request that inherits every field of ComboItemParamDto, adds no members of
 * its own, and expects a response wrapping a result set of code and name pairs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.FinanceDepartmentGroup.Queries
{
    public class GetFinanceDepartmentGroupItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }
}
