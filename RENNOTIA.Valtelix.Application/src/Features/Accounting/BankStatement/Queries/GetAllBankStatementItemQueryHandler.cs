/*
 * Answers the bank statement item listing query by handing its fields to the bank statement
 * repository of the current unit of work. The repository's result set is returned as it is,
 * wrapped in a response's Data. No checks or transformations happen between the request and the
 * repository call.
 */
using AutoMapper;
using System.Threading.Tasks;
using System.Threading;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;
public class GetAllBankStatementItemQueryHandler : IRequestHandler<GetAllBankStatementItemQuery, BaseCommandResponse<ResultSet<BankStatementItemDto>>>
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllBankStatementItemQueryHandler(IMapper mapper, IUnitOfWorkContext unitOfWorkContext)
    {
        _mapper = mapper;
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    public async Task<BaseCommandResponse<ResultSet<BankStatementItemDto>>> Handle(GetAllBankStatementItemQuery request, CancellationToken cancellationToken)
    {
        // A unit of work is fetched from the context on each call rather than kept in a field.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Arguments are passed by position, so their order must match the parameter order of
        // GetAllItemAsync.
        var result = await unitOfWork.BankStatementRepository.GetAllItemAsync(
            request.FromDateLocal.GetSystemDate(), request.ToDateLocal.GetSystemDate(), request.BankStatementCode, request.HasBankDiscrepancyLink, request.SelectionCriteria, request.Filter, request.Sort,request.PageNo); 
        return new BaseCommandResponse<ResultSet<BankStatementItemDto>> { Data = result };
    }
}
