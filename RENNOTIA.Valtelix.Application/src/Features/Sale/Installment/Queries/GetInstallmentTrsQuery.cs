/*
 * MediatR query and handler that return the treasury receipts for a set of debit article codes.
 * The handler passes DebitAccArticleCodes through a unit of work to
 * InvoiceRepository.GetInstallmentTrsAsync, fills each row's local display date, and wraps the
 * sequence in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;
/// <summary>
/// Lists the treasury receipts tied to the given debit article codes.
/// </summary>
public class GetInstallmentTrsQuery : IRequest<BaseCommandResponse<IEnumerable<InstallmentTrsDto>>>
{
    /// <summary>
    /// Passed unchanged to GetInstallmentTrsAsync, so any handling of a null or empty collection
    /// happens there.
    /// </summary>
    public IEnumerable<long> DebitAccArticleCodes { get; set; }
}

internal sealed class GetInstallmentTrsQueryHandler : IRequestHandler<
    GetInstallmentTrsQuery,
    BaseCommandResponse<IEnumerable<InstallmentTrsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetInstallmentTrsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<InstallmentTrsDto>>> Handle(GetInstallmentTrsQuery request,
        CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.InvoiceRepository.GetInstallmentTrsAsync(request.DebitAccArticleCodes);

        // The loop writes a property on each item it enumerates. The caller sees the change only
        // if enumerating the returned sequence again yields those same objects.
        foreach (var item in result)
        {
            // Fills the display date. The stored TrsDocumentDate is left as it is.
            item.TrsDocumentDateLocal = item.TrsDocumentDate.GetSystemDate();
        }

        return new BaseCommandResponse<IEnumerable<InstallmentTrsDto>>
        { Data = result };
    }
}
