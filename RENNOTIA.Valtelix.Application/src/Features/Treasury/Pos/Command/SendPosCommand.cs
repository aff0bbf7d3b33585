/*
 * Sends a payment amount to a card terminal and records the outcome: the handler looks the
 * terminal up by code, passes key, IV, terminal id and price to IPosService.Send, writes a PosLog
 * row from that result, and returns the service's response unchanged.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

public class SendPosCommand : IRequest<BaseCommandResponse<PosResultDto>>
{
    /// <summary>
    /// Code of the terminal to charge; Price is the amount sent to it and also the amount logged.
    /// </summary>
    public short PosCode { get; set; }
    public long Price { get; set; }
}

internal sealed class SendPosCommandHandler : IRequestHandler<SendPosCommand, BaseCommandResponse<PosResultDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IPosService _posService;

    public SendPosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IPosService posService)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _posService = posService;
    }

    public async Task<BaseCommandResponse<PosResultDto>> Handle(SendPosCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<PosResultDto>();
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        
        var pos = await unitOfWork.PosRepository.GetAsync(request.PosCode);

        // An unknown code ends here with an error response and no log row.
        if (pos == null)
        {
            response.Error = true;
            response.Message = _translate.GetValue("کارتخوان وجود ندارد");
            return response;
        }

        var key = "POS_KEY_PLACEHOLDER";
        var iv = "POS_IV_PLACEHOLDER";
        
        response = await _posService.Send(key, iv, pos.TerminalId, request.Price);
        
        // The log row is written whether or not the service reported an error; success is the
        // service's Error flag passed through Not(), and card mask and trace number are null when
        // the response has no Data.
        var posLog = new PosLog(response.Error.Not(), response.Data?.CardMaskNumber, request.Price, response.Data?.TraceNumber, pos.TerminalId, response.Message, request.PosCode);
        
        await unitOfWork.PosRepository.InsertLogAsync(posLog);
        
        return response;
    }
}
