/*
 * Creates a survey response detail. The command inherits every SurveyResponseDetailDto property,
 * Mapster maps it to a SurveyResponseDetail entity, and the unit of work's
 * SurveyResponseDetailRepository inserts it.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponseDetail.Commands
{

    /// <summary>
    /// Holds no members of its own; all of its data comes from the inherited DTO.
    /// </summary>
    public class CreateSurveyResponseDetailCommand : SurveyResponseDetailDto, IRequest<BaseCommandResponse<int>>
    {
    }

    internal sealed class CreateSurveyResponseDetailCommandHandler : IRequestHandler<CreateSurveyResponseDetailCommand, BaseCommandResponse<int>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public CreateSurveyResponseDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<int>> Handle(CreateSurveyResponseDetailCommand request, CancellationToken cancellationToken)
        {


            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The int returned by InsertAsync is handed back unchanged as the response data, with
            // a fixed success message.
            var data = await unitOfWork.SurveyResponseDetailRepository.InsertAsync(request.Adapt<SurveyResponseDetail>());

            return BaseCommandResponse<int>.Success(data, "عملیات با موفقیت انجام شد");
        }
    }
}
