namespace RENNOTIA.Valtelix.Domain.Enums.Accounting;

/// <summary>
/// The code a new detail account group's id starts with, by the level of the group: the project
/// level takes 992, the cost center level 991 and the detail level 990.
/// </summary>
public enum DetailAccountGroupDefaultAccounts
{
    DetailBalance = 990,
    SubsidiaryBalance = 991,
    Clearing = 992
}
