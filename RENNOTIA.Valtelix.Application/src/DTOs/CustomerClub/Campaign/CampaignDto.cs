/*
 * Shapes campaign data for display and input. CampaignDto extends the header with discounts,
 * conditions and a notification, and each discount holds its product targets. The Param classes
 * carry only the codes and amounts sent in. CampaignViewDto wraps a campaign with view state such
 * as step, mode and whether all products are selected.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using Utils;
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
public class CampaignDiscountDto
{
    public int Id { get; set; }
    public int CampaignId { get; set; }
    public decimal MinPurchaseAmount { get; set; }
    public bool IsPercent { get; set; }
    public DateTime StartDate { get; set; }
    /// <summary>
    /// Computed from StartDate by GetSystemDate on each read, so it cannot drift from the stored
    /// date; EndDateLocal works the same way.
    /// </summary>
    public string StartDateLocal => StartDate.GetSystemDate();
    public DateTime EndDate { get; set; }
    public string EndDateLocal => EndDate.GetSystemDate();
    public decimal Amount { get; set; }
    public decimal MaxAmount { get; set; }
    public bool IsActive { get; set; }

    public IEnumerable<CampaignTargetDto>? Targets { get; set; }
}
public class CampaignDto : CampaignHeaderDto
{
    public IEnumerable<CampaignDiscountDto>? Discounts { get; set; }
    public IEnumerable<UserTaskConditionNewDto>? Conditions { get; set; }
    public CampaignNotificationsDto? Notification { get; set; }
}
/// <summary>
/// Adds ConditionsNew alongside the inherited Conditions; both hold the same item type.
/// </summary>
public class CampaignModelDto : CampaignDto
{
    public IEnumerable<UserTaskConditionNewDto>? ConditionsNew { get; set; }
}
public class CampaignNotificationsDto
{
    public long TemplateCode { get; set; }
    public string? TemplateName { get; set; }
    public short Offset { get; set; }
    public Domain.Enums.General.UserTaskTimeType OffsetType { get; set; }
    /// <summary>
    /// Defaults to Notification when no send type is chosen.
    /// </summary>
    public Domain.Enums.General.UserTaskSendType SendType { get; set; } = Domain.Enums.General.UserTaskSendType.Notification;
}
public class CampaignTargetDto
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }

    public string? Id { get; set; }
    public string? Name { get; set; }
    public long GroupCode { get; set; }
    public string? GroupName { get; set; }
    public long UnitCode { get; set; }
    public string? UnitName { get; set; }
}

/// <summary>
/// Input counterpart of CampaignDiscountDto, without ids, dates or the active flag.
/// </summary>
public class CampaignDiscountParamDto
{
    public decimal MinPurchaseAmount { get; set; }
    public decimal Amount { get; set; }
    public bool IsPercent { get; set; }
    public decimal MaxAmount { get; set; }
    public IEnumerable<CampaignTargetParamDto>? Targets { get; set; }
}

/// <summary>
/// Carries only the product code and an optional property code; names, group and unit appear only
/// in CampaignTargetDto.
/// </summary>
public class CampaignTargetParamDto
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }
}

public class CampaignNotificationParamDto
{
    /// <summary>
    /// Declared as int here, while CampaignNotificationsDto holds TemplateCode as long, so values
    /// widen when mapped back out.
    /// </summary>
    public int TemplateCode { get; set; }
    public short Offset { get; set; }
    public Domain.Enums.General.UserTaskTimeType OffsetType { get; set; }
    public Domain.Enums.General.UserTaskSendType SendType { get; set; } = Domain.Enums.General.UserTaskSendType.Notification;
}


public class CampaignViewDto
{
    /// <summary>
    /// Starts as a new CampaignDto, so Campaign is not null unless it is explicitly set to null.
    /// </summary>
    public CampaignDto Campaign { get; set; } = new();
    public List<Survey.SurveyConditionConfigDto>? ConditionConfig { get; set; }
    public short Step { get; set; }
    public string? Mode { get; set; }
    public bool IsAllProductSelected { get; set; }
}
