/*
 * Creates an active subsidiary account under a ledger, using the next code the repository gives
 * for that ledger, and returns that code.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Core;

public sealed class SubsidiaryAccountCore
{
    public static async Task<long> InsertAsync(IUnitOfWork unitOfWork, string name, long ledgerCode)
    {
        // The repository supplies the code from the ledger; this method neither builds nor checks
        // it.
        var subsidiaryCode = await unitOfWork.SubsidiaryAccountRepository.GetCodeAsync(ledgerCode);
        var subsidiaryAccount = new Domain.Entities.Accounting.SubsidiaryAccountAggregate.SubsidiaryAccount
        {
            Code = subsidiaryCode,
            Name = name,
            LedgerCode = ledgerCode,
            IsActive = true,
            AccountNature = 0
        };

        await unitOfWork.SubsidiaryAccountRepository.InsertAsync(subsidiaryAccount);

        return subsidiaryAccount.Code;
    }
}
