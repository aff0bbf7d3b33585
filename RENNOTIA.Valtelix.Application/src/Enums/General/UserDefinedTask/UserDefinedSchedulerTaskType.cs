/*
 * Lists user-defined scheduler task kinds with fixed integer values; zero has no member.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General.UserDefinedTask;

public enum UserDefinedSchedulerTaskType
{
    CorrespondentBirthDate = 2,
    IssuedChequeDate = 4,
    ReceiptChequeDate = 5,
    None = 6,
}
