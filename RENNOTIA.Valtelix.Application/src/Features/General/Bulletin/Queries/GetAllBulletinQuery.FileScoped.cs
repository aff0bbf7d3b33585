/*
 * Returns a page of bulletins from the repository, filtered by an optional validation state plus
 * the filter, sort and page number inherited from FilterModel.
 */
using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries;

public class GetAllBulletinQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BulletinsDto>>>
{
    /// <summary>
    /// Lets the state be sent and read in JSON as the enum member's name rather than its number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public BulletinValidationState? ValidationState { get; set; }
}

internal sealed class GetAllBulletinQueryHandler : IRequestHandler<GetAllBulletinQuery,
    BaseCommandResponse<ResultSet<BulletinsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllBulletinQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<BulletinsDto>>> Handle(GetAllBulletinQuery request,
        CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().BulletinRepository.GetAllAsync(
            request.ValidationState.GetValueOrDefault(), request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<BulletinsDto>>
        {
            Data = data
        };
    }
}
