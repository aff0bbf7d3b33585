/*
 * Wraps one audience entry with edit and sync settings whose defaults apply when a caller sets
 * nothing.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

public class AudienceWithSettingsDto
{
    /// <summary>
    /// Starts as a new empty AudienceItemDto, so it is not null unless a caller assigns null.
    /// </summary>
    public AudienceItemDto AudienceItem { get; set; } = new AudienceItemDto();

    public bool AllowEditCustomer { get; set; } = true;

    public DataSyncMode SyncMode { get; set; } = DataSyncMode.NanoStoreMode;

    public ModifyModeData ModifyMode { get; set; } = ModifyModeData.Default;
}
