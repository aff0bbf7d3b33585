/*
 * Answers a balance query for one bank statement. Handle gets a unit of work from the shared
 * context, asks its bank statement repository for the balance by the request's Code and ToDate,
 * and wraps the returned DTO in a response.
 */
using AutoMapper;
using System.Threading.Tasks;
using System.Threading;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;
public class GetBankStatementBalanceQueryHandler : IRequestHandler<GetBankStatementBalanceQuery, BaseCommandResponse<BankStatementBalanceDto>>
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetBankStatementBalanceQueryHandler(IMapper mapper,
        IUnitOfWorkContext unitOfWorkContext)
    {
        _mapper = mapper;
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// The whole request is passed to the repository, which decides how Code and ToDate are
    /// applied.
    /// </summary>
    public async Task<BaseCommandResponse<BankStatementBalanceDto>> Handle(GetBankStatementBalanceQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // ToDate goes to the repository as it stands; no local-to-system date conversion is done
        // here.
        var result = await unitOfWork.BankStatementRepository.GetBalanceAsync(request.Code, request.ToDate);
        // The repository's result, even null, becomes Data; no other response fields are set here.
        return new BaseCommandResponse<BankStatementBalanceDto> { Data = result };
    }
}
