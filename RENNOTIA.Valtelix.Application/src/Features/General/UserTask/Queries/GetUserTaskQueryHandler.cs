/*
 * Loads one user task by code and expands its stored weekday mask into a list of WeekDays values
 * before returning it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

internal sealed class GetUserTaskQueryHandler : IRequestHandler<GetUserTaskQuery, BaseCommandResponse<UserTaskDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetUserTaskQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<UserTaskDto>> Handle(GetUserTaskQuery request,
        CancellationToken cancellationToken)
    {
        var model = await _unitOfWorkContext.GetUnitOfWork().UserTaskRepository.GetAsync(request.Code);

        // This is the reverse of the mask built on creation: character i equal to "1" adds day
        // i+1. For example, "0010000" yields [(WeekDays)3]. A null WeekDaysStr would throw here.
        model.WeekDays = new List<WeekDays>();
        for (var i = 0; i <= model.WeekDaysStr.Length - 1; i++)
            if (model.WeekDaysStr.Substring(i, 1) == "1")
                model.WeekDays.Add((WeekDays)(i + 1));
       

        return new BaseCommandResponse<UserTaskDto>
        {
            Data = model
        };
    }
}
