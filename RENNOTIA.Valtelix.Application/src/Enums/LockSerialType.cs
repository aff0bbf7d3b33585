/*
 * Standard is 1, Plus 3 and Professional 4; no member uses 0 or 2.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum LockSerialType
{
    Standard = 1,
    Plus = 3,
    Professional = 4
}
