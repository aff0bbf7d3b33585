/*
 * Kinds numbered from 0, so an unset value of this type reads as Cash.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    public enum TrsType
    {
        Cash = 0,

        Bank = 1,

        Cheque = 2
    }
}
