using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

/// <summary>
/// Combo list of cheque books narrowed by currency and bank account. Setting IsValid keeps only
/// books that have a sheet in state 0.
/// </summary>
public class GetChequeBookItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ChequeBookItemsDto>>>
{
    public long? CurrencyTypeCode { get; set; }
    public long? BankAccountCode { get; set; }
    /// <summary>
    /// Only null versus non-null matters here: false filters exactly like true.
    /// </summary>
    public bool? IsValid { get; set; }
}

internal sealed class GetChequeBookItemsQueryHandler : IRequestHandler<GetChequeBookItemsQuery,
    BaseCommandResponse<ResultSet<ChequeBookItemsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetChequeBookItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeBookItemsDto>>> Handle(GetChequeBookItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var data = await unitOfWork.ChequeBookRepository.GetItemsAsync(request.Search, request.SelectedCode, request.CurrencyTypeCode, request.BankAccountCode);
        
        if (request.IsValid == null)
        {
            return new BaseCommandResponse<ResultSet<ChequeBookItemsDto>>
            {
                Data = data
            };
        }

        var result = new List<ChequeBookItemsDto>();
        foreach (var item in data.Result)
        {
            // This makes one sheet query per book, so the cost grows with the number of books
            // fetched.
            if ((await unitOfWork.ChequeBookRepository.GetAllSheetDetailsAsync(item.Code)).Result.Any(x => x.State == 0))
            {
                result.Add(new ChequeBookItemsDto
                {
                    BankCode = item.BankCode,
                    BankName = item.BankName,
                    Code = item.Code,
                    FromNumber = item.FromNumber,
                    ToNumber = item.ToNumber,
                    Name = item.Name
                });
            }
        }

        // A selected book that failed the sheet check is still appended at the end, but only if it
        // was among the fetched items. A code that does not parse is read as -1.
        if (request.SelectedCode.IsNotEmpty() && result.Any(x => x.Code == request.SelectedCode.ToLong(-1)).Not())
        {
            var currentChequeBook = data.Result.FirstOrDefault(x => x.Code == request.SelectedCode.ToLong(-1));
            if (currentChequeBook != null)
                result.Add(new ChequeBookItemsDto
                {
                    BankCode = currentChequeBook.BankCode,
                    BankName = currentChequeBook.BankName,
                    Code = currentChequeBook.Code,
                    FromNumber = currentChequeBook.FromNumber,
                    ToNumber = currentChequeBook.ToNumber,
                    Name = currentChequeBook.Name
                });
        }

        // RecordCount here is the filtered count, not the repository's total.
        return new BaseCommandResponse<ResultSet<ChequeBookItemsDto>>
        {
            Data = new ResultSet<ChequeBookItemsDto>
            {
                Result = result,
                RecordCount = result.Count
            }
        };
    }
}
