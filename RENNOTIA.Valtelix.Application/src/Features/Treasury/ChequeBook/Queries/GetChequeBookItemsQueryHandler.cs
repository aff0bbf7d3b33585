/*
 * Builds the cheque book combo list for a search, a currency type and a bank account. When IsValid
 * is set, it keeps only books that still have a sheet in state 0. The selected book is put back
 * into the list even if it no longer meets that rule. The repository search runs once, then one
 * sheet query runs per book. All calls share the same unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries
{

    internal sealed partial class GetChequeBookItemsQueryHandler : IRequestHandler<GetChequeBookItemsQuery,
        BaseCommandResponse<ResultSet<ChequeBookItemsDto>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetChequeBookItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ChequeBookItemsDto>>> Handle(GetChequeBookItemsQuery request,
            CancellationToken cancellationToken)
        {
            // One unit of work is kept so the search and all the sheet loads below use it.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var result = await unitOfWork
                .ChequeBookRepository
                .GetItemsAsync(request.Search, request.SelectedCode, request.CurrencyTypeCode, request.BankAccountCode);

            // Filtering depends only on whether IsValid has a value: true and false both lead to
            // the sheet check. Null returns the repository result untouched.
            if (!request.IsValid.HasValue)
            {
                return new BaseCommandResponse<ResultSet<ChequeBookItemsDto>> { Data = result };
            }

            var items = new List<ChequeBookItemsDto>();
            foreach (var item in result.Result)
            {
                // One repository call per book found, so the cost grows with the size of the
                // search result.
                var sheetList = await unitOfWork
                    .ChequeBookRepository.GetAllSheetDetailsAsync(item.Code);
                
                
                // A book with no sheets, or with no sheet in state 0, is left out.
                if (sheetList.Result.Any(x => x.State == 0))
                {
                    items.Add(new ChequeBookItemsDto
                    {
                        BankCode = item.BankCode,
                        BankName = item.BankName,
                        Code = item.Code,
                        FromNumber = item.FromNumber,
                        ToNumber = item.ToNumber,
                        Name = item.Name,
                    });
                }
            }
            
            // selected item was in chequeBookItems but now not valid because of used all cheque sheets
            if (request.SelectedCode.IsNotEmpty() && items.Any(x => x.Code == request.SelectedCode.ToLong(-1)).Not())
            {
                // The selected book is looked up only in the unfiltered search result. If the
                // search did not return it, nothing is added.
                var data = result.Result.FirstOrDefault(x => x.Code == request.SelectedCode.ToLong(-1));
                if (data is not null)
                {
                    items.Add(new ChequeBookItemsDto
                    {
                        BankCode = data.BankCode,
                        BankName = data.BankName,
                        Code = data.Code,
                        FromNumber = data.FromNumber,
                        ToNumber = data.ToNumber,
                        Name = data.Name,
                    });
                }
            }

            // RecordCount is recounted from the filtered list; it does not come from the
            // repository count.
            return new BaseCommandResponse<ResultSet<ChequeBookItemsDto>>
            {
                Data = new ResultSet<ChequeBookItemsDto> { Result = items, RecordCount = items.Count }
            };
        }
    }
}
