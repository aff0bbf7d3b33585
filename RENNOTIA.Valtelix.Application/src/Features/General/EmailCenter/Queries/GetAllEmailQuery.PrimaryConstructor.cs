/*
 * Returns a filtered, sorted page of stored emails, which can be limited by sent state.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Queries;
public class GetAllEmailQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<EmailDto>>>
{
    /// <summary>
    /// Null leaves sent state out of the query. True or false is handed to the repository with the
    /// rest of the filter.
    /// </summary>
    public bool? IsSent { get; set; }
}
internal sealed class GetAllEmailQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllEmailQuery, BaseCommandResponse<ResultSet<EmailDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<EmailDto>>> Handle(GetAllEmailQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Filter, Sort and PageNo come from FilterModel and go to the repository unchanged. The
        // ResultSet it returns becomes the response data with no further mapping.
        var data = await unitOfWork.EmailCenterRepository.GetAllAsync(request.IsSent,request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<EmailDto>>() { Data = data };
    }
}
