/*
 * Deletes one survey response by its integer Id through the SurveyResponseRepository of the unit
 * of work supplied by the injected context. The repository's bool result is wrapped in a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveysResponse.Commands
{
    public class DeleteSurveyResponseCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Id { get; set; }
    }
    internal sealed class DeleteSurveyResponseCommandHandler : IRequestHandler<DeleteSurveyResponseCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public DeleteSurveyResponseCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteSurveyResponseCommand request,
                                                                                    CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The response is built with Success whatever the bool says. A false result from
            // DeleteByIdentityAsync therefore reaches the caller only as the data value, not as a
            // failed response.
            var data = await unitOfWork.SurveyResponseRepository.DeleteByIdentityAsync(request.Id);
            return BaseCommandResponse<bool>.Success(data, "عملیات با موفقیت انجام شد");

        }
    }
}
