/*
 * AllInOne is 1, OneInDay 2 and OneInMonth 3; 0 is unnamed.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Accounting;

public enum ReferenceDocumentSaveType
{
    AllInOne = 1,
    OneInDay = 2,
    OneInMonth = 3
}
