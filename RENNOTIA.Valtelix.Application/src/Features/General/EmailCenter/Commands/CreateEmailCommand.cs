/*
 * Records an email request and queues it for sending. The handler first inserts an EMailCenter row
 * built from the request into the given database. It then builds a single WaitingEmailDto from the
 * same data and hands it to the email service's waiting list. The entity's Code is read only after
 * the insert, and the reply carries true once both steps return.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using MediatR;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands
{
    public class CreateEmailCommand : IRequest<BaseCommandResponse<bool>>
    {
        public string ActiveDateLocal { get; set; }
        public string ActiveTime { get; set; }
        public string EmailAddress { get; set; }
        public string Message { get; set; }
        public string ReportCode { get; set; }
        public string ReportParameters { get; set; }
        public string Database { get; set; }
    }

    internal sealed class CreateEmailCommandHandler : IRequestHandler<CreateEmailCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IEmailService _emailService;
        private readonly ITokenHelper _tokenHelper;
        
        public CreateEmailCommandHandler(IUnitOfWorkContext unitOfWorkContext, IEmailService emailService, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _emailService = emailService;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CreateEmailCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var entity = new EMailCenter(request.ActiveDateLocal, request.ActiveTime, request.EmailAddress, request.Message, request.ReportCode, request.ReportParameters);
            // The insert runs first so that the queued entry below can carry entity.Code. Database
            // is passed as received, even when it is empty.
            await unitOfWork.EmailCenterRepository.InsertAsync(entity, request.Database);

            var waitingEmails = new List<WaitingEmailDto>
            {
                new()
                {
                    Message = request.Message,
                    ReportCode = request.ReportCode,
                    ReportParameters = request.ReportParameters,
                    Code = entity.Code,
                    EmailAddress = entity.EmailAddress,
                    DatabaseName = request.Database.IsEmpty() ? _tokenHelper.LoginInfo.Database: request.Database,
                    ActiveDateTimeLocal = request.ActiveDateLocal.IsNotEmpty() ? request.ActiveDateLocal + " " + request.ActiveTime : ""
                }
            };

            _emailService.AddToWaitingList(waitingEmails);

            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }
    }
}
