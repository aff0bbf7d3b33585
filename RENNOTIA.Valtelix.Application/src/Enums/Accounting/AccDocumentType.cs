/*
 * Document kinds are numbered 1 to 4; the default 0 has no name.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Accounting;

public enum AccDocumentType
{
    Normal = 1,

    Opening = 2,

    Closing = 3,
        
    End = 4
}
