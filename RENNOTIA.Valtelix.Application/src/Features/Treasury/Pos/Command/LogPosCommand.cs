using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

/// <summary>
/// Carries a terminal result in the shape of PosResultDto for logging.
/// </summary>
public class LogPosCommand : PosResultDto, IRequest<BaseCommandResponse<bool>>
{

}

/// <summary>
/// Writes a terminal result to the terminal log. The result names its terminal by terminal id,
/// and the log row takes that terminal's code.
/// </summary>
internal sealed class LogPosCommandHandler : IRequestHandler<LogPosCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public LogPosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(LogPosCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var terminals = await unitOfWork.PosRepository.GetAllAsync();
        var pos = terminals.Result.FirstOrDefault(x => x.TerminalId == request.TerminalID);

        if (pos == null)
        {
            response.Error = true;
            response.Message = _translate.GetValue("کارتخوان وجود ندارد");
            return response;
        }

        // A terminal approves a payment with response code 00. The result carries no amount, so
        // the log row's amount is 0; its reference number is the trace number, else the RRN.
        var approve = request.ResponseCode == "00";
        var message = approve
            ? _translate.GetValue("عملیات موفق")
            : _translate.GetValue("عملیات ناموفق") + " : " + request.ResponseCode;
        var posLog = new PosLog(approve, request.CardMaskNumber, 0, request.TraceNumber ?? request.RRN, pos.TerminalId, message, pos.Code);

        await unitOfWork.PosRepository.InsertLogAsync(posLog);

        response.Data = true;
        return response;
    }
}
