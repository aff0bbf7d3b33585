/*
 * None is 0 and the default; Weight is 1 and Numerical 2.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum BarcodeType
{
    None = 0,
    Weight = 1,
    Numerical = 2
}
