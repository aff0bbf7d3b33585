/*
 * Lists user tasks with one repository call. The call receives the optional trigger type and event
 * user code, the filter, sort and page number inherited from FilterModel, and a database name. The
 * result set is returned unchanged inside a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

public class GetAllUserTaskQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<UserTaskDto>>>
{
    /// <summary>
    /// Both optional criteria are nullable, and a null is passed unchanged to GetAllAsync.
    /// </summary>
    public UserTaskTriggerType? TiggerType { get; set; }
    public int? EventUserCode { get; set; }
    public string Database { get; set; }
}

internal sealed class GetAllUserTaskQueryHandler : IRequestHandler<GetAllUserTaskQuery, BaseCommandResponse<ResultSet<UserTaskDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllUserTaskQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<UserTaskDto>>> Handle(GetAllUserTaskQuery request, CancellationToken cancellationToken)
    {
        var result =
            await _unitOfWorkContext.GetUnitOfWork().UserTaskRepository.GetAllAsync(request.TiggerType, request.EventUserCode, request.Filter, 
                                                                            request.Sort, request.PageNo, request.Database);
        return new()
        {
            Data = result
        };
    }
}
