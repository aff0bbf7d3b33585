/*
 * Carries one hall table's occupancy, timing and invoice totals as plain settable properties. The
 * only logic is TimeBase, which formats the elapsed TotalSeconds through ConvertSecondsToTime each
 * time it is read.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Waiter
{
    public class HallTableStatusDto
    {
        public short? Code { get; set; }
        public string Name { get; set; }
        public short GuestCount { get; set; }
        public short? HallCode { get; set; }
        public string HallName { get; set; }
        public DateTime? StartDate { get; set; }
        public string StartDateLocal { get; set; }
        public DateTime? EndDate { get; set; }
        public string EndDateLocal { get; set; }
        public decimal NetPrice { get; set; }
        public long TotalSeconds { get; set; }
        /// <summary>
        /// Computed on every read and never stored, so it always matches the current TotalSeconds.
        /// </summary>
        public string TimeBase => ConvertSecondsToTime(TotalSeconds);

        public long? InvoiceSerial { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add serials without a null check unless
        /// something assigns null.
        /// </summary>
        public List<long> InvoiceSerials { get; set; } = new();
        public int? FiscalYear { get; set; }
        public DateTime RegDate { get; set; }
        public string RegTime { get; set; }
        public string RegDateLocal { get; set; }
        public decimal PrePaymentAmount { get; set; }
        public decimal SettleAmount { get; set; }
        public decimal RemainedAmount { get; set; }
        public decimal SumPrice { get; set; }
        public decimal Discount { get; set; }
        public decimal Tax { get; set; }
        public decimal Toll { get; set; }
        public long Number { get; set; }
        public string CorrespondentTitle { get; set; }
        public string CorrespondentCode { get; set; }
        public decimal TipAmount { get; set; }
        public decimal ShippingCostAmount { get; set; }
        public decimal ServiceAmount { get; set; }
        public string IssuerUserName { get; set; }
        public bool IsConfirmed { get; set; }
        public bool IsCanceled { get; set; }
        public bool IsReserve { get; set; }
        public byte StorePrintCount { get; set; }
        public byte CashDeskPrintCount { get; set; }
        public decimal SumAllInvoicesPrice { get; set; }

        /// <summary>
        /// Splits a second count into days, hours, minutes and seconds by integer division; for
        /// example 93784 gives 1 day, 2 hours, 3 minutes and 4 seconds, and returns "1d:02:03:04".
        /// </summary>
        public static string ConvertSecondsToTime(long totalSeconds)
        {
            long days = totalSeconds / 86400;
            // Taking the remainder of a day first keeps hours in 0 to 23 once whole days are
            // counted apart.
            long hours = totalSeconds % 86400 / 3600;
            long minutes = totalSeconds % 3600 / 60;
            long seconds = totalSeconds % 60;

            string time = $"{hours:D2}:{minutes:D2}:{seconds:D2}";

            // The day prefix appears only for one day or more, so 3725 returns just "01:02:05";
            // negative totals give negative parts and no prefix, since integer division truncates
            // toward zero.
            if (days > 0)
                return $"{days}d:{time}";
            return time;
        }
    }
}
