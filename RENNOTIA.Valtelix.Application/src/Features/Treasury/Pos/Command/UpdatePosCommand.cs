/*
 * Edits an existing card terminal: the handler rebuilds a Pos entity from the request, takes most
 * accounting codes from the selected bank account, and saves it through PosRepository.UpdateAsync,
 * returning true with a translated message naming the terminal.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

public class UpdatePosCommand : PosParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code of the terminal to overwrite; UpdatePosValidator requires it to exist.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdatePosCommandHandler : IRequestHandler<UpdatePosCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdatePosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdatePosCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        
        // As in creation, IranKishTcp, Sadad and Ap terminals store their IP address in PortName.
        if (request.Type == Enums.Treasury.Pos.PosType.IranKishTcp || request.Type == Enums.Treasury.Pos.PosType.Sadad || request.Type == Enums.Treasury.Pos.PosType.Ap)
        {
            request.PortName = request.PosIp;
        }
            
        var bank = await unitOfWork.BankAccountRepository.GetAsync(request.BankAccountCode);
        
        // Unlike creation, the floating cheque account code comes from the request rather than
        // from the bank account: a value above 0 is kept (25 stays 25), while 0 or less is stored
        // as null.
        var entity = new Domain.Entities.Treasury.Pos(request.Name, request.BankAccountCode, request.Summary, (int)request.Type,
            request.PortName, request.PortSpeed, request.SerialNo, request.TerminalId, request.AcceptorId, request.ServerIp, request.IsActive,
            bank.DetailAccountCode, bank.CashSubsidiaryAccountCode, bank.PayableChequeSubsidiaryAccountCode, request.FloatingChequeSubsidiaryAccountCode > 0 ? request.FloatingChequeSubsidiaryAccountCode : null, bank.GuaranteeSubsidiaryAccountCode,
            request.Address, request.Code);
        
        await unitOfWork.PosRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(_translate.Format_CardReader_EditSuccessfully, request.Name)
        };
    }
}
