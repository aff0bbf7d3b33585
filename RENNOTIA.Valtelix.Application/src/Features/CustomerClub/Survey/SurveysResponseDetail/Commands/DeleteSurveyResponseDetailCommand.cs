/*
 * Deletes one survey response detail by its integer Id. It uses the SurveyResponseDetailRepository
 * of the unit of work obtained from the injected context and wraps the repository's bool in a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponseDetail.Commands
{
    public class DeleteSurveyResponseDetailCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Id { get; set; }
    }
    internal sealed class DeleteSurveyResponseDetailCommandHandler : IRequestHandler<DeleteSurveyResponseDetailCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public DeleteSurveyResponseDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteSurveyResponseDetailCommand request,
                                                                                    CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Success is used for both outcomes. Callers must therefore check the bool in the data
            // to learn whether DeleteByIdentityAsync returned false, since the response itself
            // never signals a failure.
            var data = await unitOfWork.SurveyResponseDetailRepository.DeleteByIdentityAsync(request.Id);
            return BaseCommandResponse<bool>.Success(data, "عملیات با موفقیت انجام شد");

        }
    }
}
