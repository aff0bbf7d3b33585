/*
 * Declares the request for listing subsidiary account items, adding ledger, linked
 * detail-account-group, detail account and active-state filters to the fields inherited from
 * FilterModel.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    public class GetSubsidiaryAccountItemsQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
    {
        public long? LedgerAccountCode { get; set; }
        public long? LinkedDetailAccountGroupCode { get; set; }
        public long? DetailAccountCode { get; set; }
        /// <summary>
        /// Nullable, so this filter has three states: true, false or no value.
        /// </summary>
        public bool? IsActive { get; set; }
    }
}
