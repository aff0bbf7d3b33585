/*
 * Wraps a single FileImage string.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class UserImageParamModel
{
    public string FileImage { get; set; }
}
