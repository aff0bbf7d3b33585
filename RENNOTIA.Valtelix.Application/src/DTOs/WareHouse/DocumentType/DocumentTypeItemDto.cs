/*
 * Adds the parent type's code to the code and name inherited from CodeNameModel.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

public class DocumentTypeItemDto : CodeNameModel
{
    public int ParentCode { get; set; }
}
