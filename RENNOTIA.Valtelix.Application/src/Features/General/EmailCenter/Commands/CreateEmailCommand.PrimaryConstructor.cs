/*
 * Records a scheduled email and queues it for sending. The handler builds an EMailCenter entity
 * from the request and inserts it through the email center repository. It then builds one
 * WaitingEmailDto from the same data and hands it to the email service's waiting list. The insert
 * happens first because the DTO copies Code and EmailAddress from the entity.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands;

/// <summary>
/// Request carrying the email's activation date and time, recipient, message body, report code and
/// parameters, and an optional target database.
/// </summary>
public class CreateEmailCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? ActiveDateLocal { get; set; }
    public string? ActiveTime { get; set; }
    public string? EmailAddress { get; set; }
    public string? Message { get; set; }
    public string? ReportCode { get; set; }
    public string? ReportParameters { get; set; }
    public string? Database { get; set; }
}
/// <summary>
/// Handles CreateEmailCommand. It always returns Data = true once both the insert and the queueing
/// finish without throwing.
/// </summary>
internal sealed class CreateEmailCommandHandler(IUnitOfWorkContext unitOfWorkContext,IEmailService emailService,ITokenHelper tokenHelper) : IRequestHandler<CreateEmailCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IEmailService _emailService = emailService;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    public async Task<BaseCommandResponse<bool>> Handle(CreateEmailCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The constructor takes the request strings unchanged, in this order, with no conversion
        // of the local date.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.General.EMailCenter(
            request.ActiveDateLocal, 
            request.ActiveTime, 
            request.EmailAddress, 
            request.Message, 
            request.ReportCode, 
            request.ReportParameters);
        // The request's Database is passed to the insert as given, even when empty.
        await unitOfWork.EmailCenterRepository.InsertAsync(entity, request.Database);
        var waitingEmailList = new List<WaitingEmailDto>()
        {
            new WaitingEmailDto()
            {
                // DatabaseName falls back to the logged-in user's database when IsEmpty reports
                // the request's Database empty. ActiveDateTimeLocal joins date and time with a
                // space, so a date D and time T give "D T". An empty date gives "" even when a
                // time was sent.
                Message = request.Message,
                ReportCode= request.ReportCode,
                ReportParameters = request.ReportParameters,
                Code = entity.Code,
                EmailAddress= entity.EmailAddress,
                DatabaseName = request.Database.IsEmpty() ? _tokenHelper.LoginInfo.Database : request.Database,
                ActiveDateTimeLocal = request.ActiveDateLocal.IsNotEmpty() ? request.ActiveDateLocal +" " +  request.ActiveTime : ""
            }
        };
        // Queueing happens only after the insert has completed.
        _emailService.AddToWaitingList(waitingEmailList);
        return new BaseCommandResponse<bool>() { Data = true };
    }
}
