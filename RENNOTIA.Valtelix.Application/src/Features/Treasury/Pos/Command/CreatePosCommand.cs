/*
 * Registers a new card terminal: the handler copies the request fields into a Pos entity, fills
 * its five accounting codes from the chosen bank account, inserts it through PosRepository, and
 * returns the entity code with a translated success message naming the terminal.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

/// <summary>
/// Inherits the editable terminal fields from PosParamDto; Code is optional and goes straight to
/// the entity constructor.
/// </summary>
public class CreatePosCommand : PosParamDto , IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }
}

internal sealed class CreatePosCommandHandler : IRequestHandler<CreatePosCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreatePosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreatePosCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // For IranKishTcp, Sadad and Ap terminals the IP address is stored in PortName,
        // overwriting any port name the request sent.
        if (request.Type == Enums.Treasury.Pos.PosType.IranKishTcp || request.Type == Enums.Treasury.Pos.PosType.Sadad || request.Type == Enums.Treasury.Pos.PosType.Ap)
        {
            request.PortName = request.PosIp;
        }
        
        // This bank account supplies the detail, cash, payable cheque, floating cheque and
        // guarantee account codes stored on the terminal.
        var bank = await unitOfWork.BankAccountRepository.GetAsync(request.BankAccountCode);
        
        var entity = new Domain.Entities.Treasury.Pos(request.Name, request.BankAccountCode, request.Summary, (int)request.Type,
            request.PortName, request.PortSpeed, request.SerialNo, request.TerminalId, request.AcceptorId, request.ServerIp, request.IsActive,
            bank.DetailAccountCode, bank.CashSubsidiaryAccountCode, bank.PayableChequeSubsidiaryAccountCode, bank.FloatingChequeSubsidiaryAccountCode, bank.GuaranteeSubsidiaryAccountCode,
            request.Address, request.Code);

        await unitOfWork.PosRepository.InsertAsync(entity);

        // Data is read from the entity after InsertAsync, so it returns whatever code the entity
        // holds at that point.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = string.Format(_translate.Format_CardReader_InsertSuccessfully, request.Name)
        };
    }
}
