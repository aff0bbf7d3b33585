/*
 * Adds a read-only token-helper field to the partial handler class for the get-all
 * standard-description query. That query's response wraps a result set of standard-description
 * DTOs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;



internal sealed partial class
    GetAllStandardDescriptionQueryHandler : IRequestHandler<GetAllStandardDescriptionQuery, BaseCommandResponse<ResultSet<StandardDescriptionDto>>>
{
    /// <summary>
    /// Being read-only, it can be assigned only in a constructor of this class.
    /// </summary>
    private readonly Contracts.IHelpers.ITokenHelper _tokenHelper;
}
