/*
 * Normal is 1, Shop 2 and Production 3; 0 names no type.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum StoreType
{
    Normal = 1,
    Shop = 2,
    Production = 3
}
