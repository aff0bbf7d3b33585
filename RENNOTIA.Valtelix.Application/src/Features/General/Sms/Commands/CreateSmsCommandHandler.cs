/*
 * Records one outgoing SMS and hands it to the send queue in a single pass. The message text is
 * filled in first. Then the Sms entity is inserted through the unit of work's repository. After
 * that, a one-item WaitingSmsDto list goes to ISmsService.AddToWaitingList. The handler always
 * reports success with a translated "waiting to send" message, so any failure surfaces only as an
 * exception from the repository or the service.
 */
using Utils;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands
{
    internal sealed class CreateSmsCommandHandler : IRequestHandler<CreateSmsCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private ITokenHelper tokenHelper;
        private ITranslate translate;
        private ISmsService smsService;

        public CreateSmsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, ISmsService smsService)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.tokenHelper = tokenHelper;
            this.translate = translate;
            this.smsService = smsService;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CreateSmsCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            List<WaitingSmsDto> waitingSmses = [];

            // The placeholder is substituted before the entity is built, so the stored row and the
            // queued entry carry the same final text.
            request.Message = Tools.ReplaceMessage(request.Message, new
            {
                CurrentDateTime = DateTime.Now.GetSystemDateTime()
            });

            // The creation date and time come from the current clock, and the activation date and
            // time are copied unchanged from the request.
            Domain.Entities.SmsCenter.Sms entity = new(request.MobileNo, request.Message, DateTime.Now.GetSystemDate(),
                DateTime.Now.GetFullTime(), request.ActiveDateLocal, request.ActiveTime);

            // This is awaited before the DTO is built, because the DTO reads entity.Code from the
            // entity that was just inserted.
            await unitOfWork.SmsRepository.InsertAsync(entity, request.Database);

            waitingSmses.Add(new WaitingSmsDto
            {
                Message = request.Message,
                MobileNo = request.MobileNo,
                Code = entity.Code,
                DatabaseName = request.Database.IsEmpty() ? tokenHelper.LoginInfo.Database : request.Database,
                ActiveDateTimeLocal = request.ActiveDateLocal.IsNotEmpty() ? request.ActiveDateLocal + " " + request.ActiveTime : "",
            });

            smsService.AddToWaitingList(waitingSmses);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("پیامک با وضعیت منتظر ارسال ثبت شد")
            };
        }
    }
}
