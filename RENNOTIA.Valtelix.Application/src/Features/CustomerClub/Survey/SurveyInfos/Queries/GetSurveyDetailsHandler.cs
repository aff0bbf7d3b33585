/*
 * Loads everything needed to edit one survey: the handler asks the survey repository for the full
 * data of the requested Id and returns it as a SurveyModifyDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
internal sealed class GetSurveyDetailsHandler : IRequestHandler<GetSurveyDetailsQuery, BaseCommandResponse<SurveyModifyDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyDetailsHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<SurveyModifyDto>> Handle(GetSurveyDetailsQuery request, CancellationToken cancellationToken)
    {
        // The default unit of work is used, and the repository result goes into Success without
        // any check.
        var result = await _unitOfWorkContext.GetUnitOfWork().SurveyInfoRepository.GetAllSurveyData(request.Id);
        return BaseCommandResponse<SurveyModifyDto>.Success(result, MessageText: "عملیات با موفقیت انجام شد");
    }
}
