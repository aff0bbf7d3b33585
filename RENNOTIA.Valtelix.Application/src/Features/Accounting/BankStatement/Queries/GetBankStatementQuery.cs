/*
 * Reads one bank statement by its code through BankStatementRepository.GetAsync and returns it as
 * the response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

/// <summary>
/// Fetches a single bank statement by its code.
/// </summary>
public class GetBankStatementQuery : IRequest<BaseCommandResponse<BankStatementDto>>
{
    public long Code { get; set; }
}

internal sealed class GetBankStatementQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetBankStatementQuery, BaseCommandResponse<BankStatementDto>>
{
    public async Task<BaseCommandResponse<BankStatementDto>> Handle(GetBankStatementQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().BankStatementRepository.GetAsync(request.Code);

        // No not-found check is made, so whatever GetAsync returns for an unknown code is passed
        // on as Data.
        return new BaseCommandResponse<BankStatementDto> { Data = result };
    }
}
