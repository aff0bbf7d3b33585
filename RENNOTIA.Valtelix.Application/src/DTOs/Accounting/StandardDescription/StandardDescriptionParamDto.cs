
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;

public class StandardDescriptionParamDto 
{

    /// <summary>
    /// کد حساب معین
    /// </summary>
    public long? SubsidiaryAccountCode { get; set; }
    /// <summary>
    /// شرح
    /// </summary>
    public string? Summary { get; set; }
}
