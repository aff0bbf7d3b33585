/*
 * Bundles everything one sync sends: invoices, users, optional accounts and product categories,
 * and the club token.
 */
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Account;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.ProductAndCategory;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.User;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice
{
    public class InvoiceSyncWrapper
    {
        /// <summary>
        /// None of these lists is initialized here, so each stays null until a caller sets it.
        /// </summary>
        public List<InvoiceSyncDto> InvoiceSyncDtos { get; set; }
        public List<UserSyncDto> UserSyncDtos { get; set; }
        public List<AccountSyncDto>? AccountSyncDtos { get; set; }
        public List<ProductCategorySyncDto>? ProductCategorySyncDtos { get; set; }
        public string ZennenexToken { get; set; }
    }
}
