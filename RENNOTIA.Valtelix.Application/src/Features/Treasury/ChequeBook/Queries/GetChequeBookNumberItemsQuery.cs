/*
 * Lists the sheet numbers of one cheque book, chosen by Code, as code and name pairs for a combo
 * box. Sheets are filtered by state and, if one is given, by a text search. At most 100 entries
 * are returned, with the full match count reported beside them.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries
{
    public class GetChequeBookNumberItemsQuery : ComboItemParamDto, 
        IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        public long Code { get; set; }
    }

    internal sealed partial class GetChequeBookNumberItemsQueryHandler : IRequestHandler<GetChequeBookNumberItemsQuery,
        BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetChequeBookNumberItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetChequeBookNumberItemsQuery request,
            CancellationToken cancellationToken)
        {
            var result = await unitOfWorkContext.GetUnitOfWork()
                .ChequeBookRepository
                .GetAllSheetDetailsAsync(request.Code);

            // State 2 is always left out. State 1 is kept only for the selected number. For
            // example, with SelectedCode "1005", sheet 1005 in state 1 stays and sheet 1006 in
            // state 1 is dropped.
            var items = result.Result
                .Where(x => x.State != 2 && (x.State != 1 || x.Number == request.SelectedCode.ToLong(-1)))
                .ToList();
            
            var data = new List<CodeNameModel>();
            
            if (request.Search.IsNotEmpty())
            {
                // The search is a substring match on the decimal text. For example, "12" matches
                // 112 and 1203.
                data = items
                    .Where(x => x.Number.ToString().Contains(request.Search))
                    .Select(x => new CodeNameModel { Code = x.Number, Name = x.Number.ToString() })
                    .ToList();
            }
            else
            {
                data = items.Select(x => new CodeNameModel { Code = x.Number, Name = x.Number.ToString() })
                    .ToList();
            }

            // RecordCount is the full number of matches while Result is cut to the first 100. With
            // 250 matches the client gets 100 rows and a count of 250.
            return new BaseCommandResponse<ResultSet<CodeNameModel>>
            {
                Data = new ResultSet<CodeNameModel>
                {
                    RecordCount = data.Count,
                    Result = data.Take(100)
                }
            };
        }
    }
}
