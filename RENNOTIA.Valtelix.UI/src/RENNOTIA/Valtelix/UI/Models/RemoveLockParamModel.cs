/*
 * Holds a SystemName and a CodeSanad whose dynamic type is resolved only at run time.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class RemoveLockParamModel
{
    public string SystemName { get; set; }
    public dynamic CodeSanad { get; set; }
}
