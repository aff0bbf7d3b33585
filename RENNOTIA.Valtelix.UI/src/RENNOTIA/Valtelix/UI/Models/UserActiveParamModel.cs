/*
 * Adds a nullable IsActive flag to the filters of FilterComboParamModel.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class UserActiveParamModel: FilterComboParamModel
{
   public bool? IsActive { get; set; }
}
