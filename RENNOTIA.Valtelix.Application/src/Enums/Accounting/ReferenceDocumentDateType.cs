/*
 * FirstDoc is 0 and the default, LastDoc is 1 and ManualDate is 2.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Accounting;

public enum ReferenceDocumentDateType
{
    FirstDoc = 0,

    LastDoc = 1,

    ManualDate = 2

}
