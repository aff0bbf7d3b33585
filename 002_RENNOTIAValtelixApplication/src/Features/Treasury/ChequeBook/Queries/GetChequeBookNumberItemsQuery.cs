using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

/// <summary>
/// Lists the sheet numbers of book Code that can still be picked.
/// </summary>
public class GetChequeBookNumberItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public long Code { get; set; }
}

internal sealed class GetChequeBookNumberItemsQueryHandler : IRequestHandler<GetChequeBookNumberItemsQuery,
    BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetChequeBookNumberItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetChequeBookNumberItemsQuery request, CancellationToken cancellationToken)
    {
        // Sheets in state 2 are never offered. State 1 sheets are dropped unless the number equals
        // SelectedCode, so the current choice stays in the list.
        var sheets = (await _unitOfWorkContext.GetUnitOfWork().ChequeBookRepository.GetAllSheetDetailsAsync(request.Code)).Result.Where(x => x.State != 2 && (x.State != 1 || x.Number == request.SelectedCode.ToLong(-1)));
        var result = new List<CodeNameModel>();
        if (request.Search.IsNotEmpty())
        {
            // Search matches a substring of the digits, e.g. "12" matches 120 and 3125.
            result = sheets.Where(x => x.Number.ToString().Contains(request.Search)).Select(x => new CodeNameModel
                                      {
                                          Code = x.Number,
                                          Name = x.Number.ToString()
                                      }).ToList();
        }
        else
        {
            result = sheets.Select(x => new CodeNameModel
                           {
                               Code = x.Number,
                               Name = x.Number.ToString()
                           }).ToList();
        }
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = new ResultSet<CodeNameModel>
            {
                RecordCount = result.Count,
                Result = result.Take(100)
            }
        };
    }
}
