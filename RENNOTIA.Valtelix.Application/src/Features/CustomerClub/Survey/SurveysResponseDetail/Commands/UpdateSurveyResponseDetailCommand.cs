/*
 * Updates a survey response detail. The command carries every SurveyResponseDetailDto property,
 * Mapster maps it to a SurveyResponseDetail entity, and the unit of work's
 * SurveyResponseDetailRepository applies the update.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponseDetail.Commands
{
    public class UpdateSurveyResponseDetailCommand : SurveyResponseDetailDto, IRequest<BaseCommandResponse<bool>>
    {

    }

    internal sealed class UpdateSurveyResponseDetailCommandHandler : IRequestHandler<UpdateSurveyResponseDetailCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public UpdateSurveyResponseDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateSurveyResponseDetailCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The entity is built from the whole request, so any field not set on the command is
            // mapped with its default value. The bool from UpdateAsync becomes the data of a
            // response that is always marked Success.
            var data = await unitOfWork.SurveyResponseDetailRepository.UpdateAsync(request.Adapt<SurveyResponseDetail>());
            return BaseCommandResponse<bool>.Success(data, "عملیات با موفقیت انجام شد");
        }

    }
}
