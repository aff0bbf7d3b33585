/*
 * Keeps only Temp 2 and Certain 3, the values DocumentState gives them.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Accounting;

public enum DocumentStateTurnover
{
    Temp = 2,

    Certain = 3
}
