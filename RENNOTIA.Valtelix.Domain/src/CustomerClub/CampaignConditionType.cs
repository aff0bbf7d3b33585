namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

/// <summary>
/// Fields a campaign condition can test; a condition's FieldName holds the member's name.
/// </summary>
public enum CampaignConditionType
{
    /// <summary>
    /// گروه باشگاه مشتریان
    /// </summary>
    ClubGroupId
}
