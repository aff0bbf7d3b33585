/*
 * Creates or reuses a stored survey link record and returns its key string. The handler builds a
 * SurveyLinkStore entity from the command's Link text, SurveyId, CustomerCode, LockSerial and
 * DatabaseIndex, then passes it to GetOrCreateLinkAsync on the current unit of work.
 * GetSampleSurveyLinkQuery sends this command and appends the returned string to its URL.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyLink;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyLink.Commands
{
    public class CreateSurveyLinkCommand : IRequest<BaseCommandResponse<string>>
    {
        public string Link { get; set; }
        public long CustomerCode { get; set; }
        public int SurveyId { get; set; }


        public string LockSerial { get; set; }
        public int DatabaseIndex { get; set; }



    }




    internal sealed class CreateSurveyLinkCommandHandler : IRequestHandler<CreateSurveyLinkCommand, BaseCommandResponse<string>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;
        

        public CreateSurveyLinkCommandHandler(IUnitOfWorkContext unitOfWorkContext) {
          
            _unitOfWorkContext = unitOfWorkContext;;
       }

        public async Task<BaseCommandResponse<string>> Handle(CreateSurveyLinkCommand request, CancellationToken cancellationToken)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


            // The argument order must match the SurveyLinkStore constructor: link text, survey id,
            // customer code, lock serial, then database index.
            SurveyLinkStore surveyLinkStoreLocal = new SurveyLinkStore(request.Link, request.SurveyId, request.CustomerCode, request.LockSerial, request.DatabaseIndex);


            return BaseCommandResponse<string>.Success(
                       await unitOfWork.SurveyLinkRepository.GetOrCreateLinkAsync(surveyLinkStoreLocal)
                       );

         }

    }
}
