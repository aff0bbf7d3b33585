using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries;

/// <summary>
/// Query for retrieving organizational position information.
/// Used to request and retrieve organizational position by code.
/// </summary>
public class GetOrganizationalPositionQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    /// <summary>
    /// Passed straight to the repository lookup, with no range check in this handler.
    /// </summary>
    public int Code { get; set; }
}
