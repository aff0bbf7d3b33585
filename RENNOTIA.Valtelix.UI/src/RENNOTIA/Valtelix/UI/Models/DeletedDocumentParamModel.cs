/*
 * Adds a SystemName to the filters inherited from FilterParamModel.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class DeletedDocumentParamModel: FilterParamModel
{
    public string SystemName { get; set; }
}
