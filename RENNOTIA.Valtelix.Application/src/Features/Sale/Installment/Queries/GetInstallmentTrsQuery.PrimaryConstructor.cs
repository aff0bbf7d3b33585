/*
 * Returns the treasury documents linked to a set of debit accounting articles, read through the
 * invoice repository. Before returning them, it fills each item's TrsDocumentDateLocal from its
 * TrsDocumentDate using GetSystemDate.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;

public class GetInstallmentTrsQuery :
    IRequest<BaseCommandResponse<IEnumerable<InstallmentTrsDto>>>
{
    /// <summary>
    /// This defaults to an empty array, so a request that omits the list reaches the repository
    /// with an empty sequence, not null.
    /// </summary>
    public IEnumerable<long> DebitAccArticleCodes { get; set; } = Array.Empty<long>();
}

internal sealed class GetInstallmentTrsQueryHandler(
    IUnitOfWorkContext unitOfWorkContext
) : IRequestHandler<GetInstallmentTrsQuery, BaseCommandResponse<IEnumerable<InstallmentTrsDto>>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<IEnumerable<InstallmentTrsDto>>> Handle(GetInstallmentTrsQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().InvoiceRepository.GetInstallmentTrsAsync(
            request.DebitAccArticleCodes
        );
        // Items are changed in place and the same sequence is returned. The converted dates last
        // only if enumerating the repository result again yields the same objects.
        foreach (var trs in data)
            trs.TrsDocumentDateLocal = trs.TrsDocumentDate.GetSystemDate();

        return new BaseCommandResponse<IEnumerable<InstallmentTrsDto>>
        {
            Data = data
        };
    }
}
