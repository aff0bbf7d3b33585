/*
 * Looks up a stored survey link by its Key and returns the string the repository holds for it. As
 * in GetAllSurveyDataByDatabaseQuery, a null or empty DatabaseName reads from the current unit of
 * work, while a given name makes the context create one for that database.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Session;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyLink;
using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyLink.Queries
{
    public class GetSurveyLinkQuery : IRequest<BaseCommandResponse<string>>
    {

        public string Key { get; set; }
        public string? DatabaseName { get; set; }

    }


    internal sealed class GetSurveyLinkQueryHandler : IRequestHandler<GetSurveyLinkQuery, BaseCommandResponse<string>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetSurveyLinkQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {

            _unitOfWorkContext = unitOfWorkContext; ;

       
        }

        public async Task<BaseCommandResponse<string>> Handle(GetSurveyLinkQuery request, CancellationToken cancellationToken)
        {



            // No check is made on Key, so a null or empty key goes to GetAsync as is.
            return BaseCommandResponse<string>.Success(
                await (string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, true)).SurveyLinkRepository.GetAsync(request.Key)
                );




        }

    }
}
