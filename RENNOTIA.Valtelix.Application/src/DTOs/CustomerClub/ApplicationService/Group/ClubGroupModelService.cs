/*
 * Turns flat club-group rows into one settings object per setting id. It also exposes the
 * TimeIntervals enum as a list of items for selection.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.ApplicationService.Group
{
    public class ClubGroupModelService
    {
        public List<ClubGroupParamDto>? GroupData { get; set; }
        /// <summary>
        /// Recomputed on every read. Null rows are dropped and the rest are grouped by
        /// ClubGroupSettingId. Only the first row of each group supplies the values, so later rows
        /// in the same group are ignored.
        /// </summary>
        public List<ClubGroupSettingDto> SettingDto
        {
            get
            {
                // A null or empty GroupData gives a new empty list instead of null.
                if (GroupData == null || !GroupData.Any())
                    return new List<ClubGroupSettingDto>();

                return GroupData
                    .Where(x => x != null)
                    .GroupBy(x => x.ClubGroupSettingId)
                    .Select(g =>
                    {
                        var first = g.FirstOrDefault();

                        int purchaseCount = 0;
                        if (first != null && !string.IsNullOrWhiteSpace(first.PurchaseCount))
                        {
                            // Commas are stripped before parsing, so "1,250" becomes 1250. Text
                            // that still fails, such as "12.5", leaves purchaseCount at 0 because
                            // TryParse sets it to 0 on failure.
                            int.TryParse(first.PurchaseCount.Replace(",", ""), out purchaseCount);
                        }

                        return new ClubGroupSettingDto
                        {
                            Id = g.Key,
                            HasTimeLimit = first?.HasTimeLimit ?? false,
                            PurchaseCount = purchaseCount,
                            TimeInterval = first?.TimeInterval,
                            CanDowngrade = first?.CanDowngrade ?? false,
                            IsActive = first?.IsActive ?? false,
                        };
                    })
                    .ToList();
            }
        }
        /// <summary>
        /// Built anew by EnumHelper.ToList on each read.
        /// </summary>
        public List<EnumItemDto<TimeIntervals>> TimeIntervalData => EnumHelper.ToList<TimeIntervals>();
    }
}
