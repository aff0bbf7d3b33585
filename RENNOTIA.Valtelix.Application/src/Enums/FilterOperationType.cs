/*
 * The five match kinds take the values 0 to 4; IsEmpty is the default.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum FilterOperationType
{
    IsEmpty,

    Equal,

    NotEqual,

    StartWith,

    EndWith
}
