/*
 * Fa is 1 and En is 2; no member holds 0.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum Language
{
    Fa = 1,

    En = 2
}
