/*
 * Defines the request for the list of detail account groups at one DetailAccountLevel, combined
 * with FilterModel's filtering fields and answered with DetailAccountGroupDto items.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public  class GetDetailAccountGroupListQuery : FilterModel, IRequest<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>>
{
    public DetailAccountLevel DetailAccountGroupLevel { get; set; }
}
