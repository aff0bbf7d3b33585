/*
 * Code and name pair, both held as strings.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class ConfigViewModel
{
    public string Code { get; set; }
    public string Name { get; set; }
}
