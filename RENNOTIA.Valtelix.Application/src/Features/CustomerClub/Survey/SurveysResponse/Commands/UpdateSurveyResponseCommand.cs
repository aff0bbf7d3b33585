/*
 * Updates a survey response. The command carries every SurveyResponseDto property, Mapster maps it
 * to a SurveyResponse entity, and the unit of work's SurveyResponseRepository applies the update.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponse.Commands
{
    public class UpdateSurveyResponseCommand : SurveyResponseDto, IRequest<BaseCommandResponse<bool>>
    {

    }

    internal sealed class UpdateSurveyResponseCommandHandler : IRequestHandler<UpdateSurveyResponseCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public UpdateSurveyResponseCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateSurveyResponseCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The whole entity is mapped from the request, so properties left unset on the command
            // are mapped with their default values. The bool from UpdateAsync is returned as data
            // under Success even when it is false.
            var data = await unitOfWork.SurveyResponseRepository.UpdateAsync(request.Adapt<SurveyResponse>());
            return BaseCommandResponse<bool>.Success(data, "عملیات با موفقیت انجام شد");
        }

    }
}
