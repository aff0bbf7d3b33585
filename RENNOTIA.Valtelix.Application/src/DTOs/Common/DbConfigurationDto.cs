/*
 * Reports two database settings: the CLR flag as an integer and the trustworthy flag as a boolean.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common;

public class DbConfigurationDto
{
    public int IsClrEnabled { get; set; }
    public bool IsTrustWorthyOn { get; set; }
}
