/*
 * Combines club group fields with setting fields in one input shape. Unlike the other group types,
 * the purchase bounds and purchase count are strings here, so they must be converted before any
 * numeric use.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group
{
    public class ClubGroupParamDto
    {
        public short Id { get; set; }
        public short ClubGroupSettingId { get; set; }
        public string GroupName { get; set; }
        public string MinPurchase { get; set; }
        public string MaxPurchase { get; set; }
        public string MinPurchaseQuantity { get; set; }
        public string MaxPurchaseQuantity { get; set; }
        public bool HasTimeLimit { get; set; }
        public string PurchaseCount { get; set; }
        /// <summary>
        /// Nullable and not tied to HasTimeLimit by any code here.
        /// </summary>
        public TimeIntervals? TimeInterval { get; set; }
        public bool CanDowngrade { get; set; }
        public bool IsActive { get; set; }
    }
}
