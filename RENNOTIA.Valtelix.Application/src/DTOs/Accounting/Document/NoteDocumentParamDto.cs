/*
 * Note document input that reuses every field of DocumentParamDto unchanged.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

public class NoteDocumentParamDto: DocumentParamDto
{
}
