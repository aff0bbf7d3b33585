/*
 * Returns every sheet of one cheque book, chosen by ChequeBookCode. The handler loads the sheet
 * details from the cheque book repository. It then fills in the local due and cancelled dates of
 * each row before sending the result set back.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries
{
    public class GetAllChequeBookSheetQuery : IRequest<BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>>
    {
        public long ChequeBookCode { get; set; }
    }

    internal sealed partial class GetAllChequeBookSheetQueryHandler : IRequestHandler<GetAllChequeBookSheetQuery,
        BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetAllChequeBookSheetQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>> Handle(GetAllChequeBookSheetQuery request,
            CancellationToken cancellationToken)
        {
            // The repository gives back a ResultSet, so its record count passes through unchanged.
            var result = await unitOfWorkContext.GetUnitOfWork()
                .ChequeBookRepository
                .GetAllSheetDetailsAsync(request.ChequeBookCode);

            // Rows are changed in place, so the result set that is returned already holds the
            // local dates.
            foreach (var item in result.Result)
            {
                // A missing due date stays null; only present dates are converted with
                // GetSystemDate.
                item.DueDateLocal = item.DueDate.HasValue ? item.DueDate.GetValueOrDefault().GetSystemDate() : null;
                item.CancelledDateLocal = item.CancelledDate.HasValue ? item.CancelledDate.GetValueOrDefault().GetSystemDate() : null;
            }
            
            // Success is signalled only by Data being set; this handler adds no error or message
            // fields.
            return new BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>> { Data = result };
        }
    }
}
