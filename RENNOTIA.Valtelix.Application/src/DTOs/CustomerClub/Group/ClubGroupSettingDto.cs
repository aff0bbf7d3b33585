/*
 * Holds a club group setting: a time-limit flag, a purchase count, an optional time interval, and
 * downgrade and active flags.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group
{
    public class ClubGroupSettingDto
    {
        public short Id { get; set; }
        public bool HasTimeLimit { get; set; }
        public int PurchaseCount { get; set; }
        public TimeIntervals? TimeInterval { get; set; }
        public bool CanDowngrade { get; set; }
        public bool IsActive { get; set; }
    }
}
