/*
 * All is 0 and the default, NotAllProduct is 1 and AllProduct is 2.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum StoreCreditType
{
    All = 0,

    NotAllProduct = 1,

    AllProduct = 2
}
