using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

/// <summary>
/// Lists every sheet of one cheque book and adds local-calendar dates for display.
/// </summary>
public class GetAllChequeBookSheetQuery : IRequest<BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>>
{
    public long ChequeBookCode { get; set; }
}

internal sealed class GetAllChequeBookSheetQueryHandler : IRequestHandler<GetAllChequeBookSheetQuery,
    BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllChequeBookSheetQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>> Handle(GetAllChequeBookSheetQuery request, CancellationToken cancellationToken)
    {
        // The book code is not checked here and goes to the repository as given.
        var items = await _unitOfWorkContext.GetUnitOfWork().ChequeBookRepository.GetAllSheetDetailsAsync(request.ChequeBookCode);
        foreach (var item in items.Result)
        {
            // Sheets with no due or cancel date keep a null local date, because the
            // null-conditional skips GetSystemDate.
            item.DueDateLocal = item.DueDate?.GetSystemDate();
            item.CancelledDateLocal = item.CancelledDate?.GetSystemDate();
        }
        return new BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>
        {
            Data = items
        };
    }
}
