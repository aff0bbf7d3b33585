/*
 * Lists user-defined task send types, Sms and Email, numbered from one.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General.UserDefinedTask;

public enum UserDefinedTaskSendType
{
    Sms = 1,
    Email = 2,
}
