/*
 * Creates a survey response. The command inherits every SurveyResponseDto property and is mapped
 * with Mapster to a SurveyResponse entity. It is then inserted through the repository of the unit
 * of work taken from the injected context.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponse.Commands
{

    /// <summary>
    /// Has no members of its own, so callers fill the inherited DTO fields directly on the request.
    /// </summary>
    public class CreateSurveyResponseCommand : SurveyResponseDto, IRequest<BaseCommandResponse<int>>
    {
    }

    internal sealed class CreateSurveyResponseCommandHandler : IRequestHandler<CreateSurveyResponseCommand, BaseCommandResponse<int>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public CreateSurveyResponseCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<int>> Handle(CreateSurveyResponseCommand request, CancellationToken cancellationToken)
        {


            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The int returned by InsertAsync is passed back unchanged as the response data, under
            // a fixed success message.
            var data = await unitOfWork.SurveyResponseRepository.InsertAsync(request.Adapt<SurveyResponse>());

            return BaseCommandResponse<int>.Success(data, "عملیات با موفقیت انجام شد");
        }
    }
}
