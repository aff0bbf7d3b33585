/*
 * Invoice header sent in a sync: ids, discount, service type, payment and deletion flags, creation
 * time, total, and member contact fields. Its lines are held in InvoiceDetailSyncDtos.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice
{
    public class InvoiceSyncDto
    {
        public long Id { get; set; }
        public int? AccountId { get; set; }
        public int? Discount { get; set; }
        public byte? ServiceTypeId { get; set; }
        public int? UserId { get; set; }
        public DateTime? CreatedOn { get; set; }
        public bool? IsPaid { get; set; }
        public bool? IsDeleted { get; set; }
        public string GarconName { get; set; }
        public string OutputName { get; set; }
        public long? TotalPrice { get; set; }
        public string? MemberName { get; set; }
        public string? MemberAddress { get; set; }
        public string? MemberPhone { get; set; }
        /// <summary>
        /// Not initialized here, so it is null unless a caller assigns it.
        /// </summary>
        public List<InvoiceDetailSyncDto> InvoiceDetailDtos { get; set; }
    }
}
