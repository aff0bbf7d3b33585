/*
 * Fields are numbered 1 to 4; the default 0 matches no member.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum TaskConditionField
{
    Amount = 1,
    DocumentDateLocal = 2,
    CorrespondentName = 3,
    Summary = 4
}
