/*
 * Holds one line keyed by Sanad_No, SalMali and Radif, with a MoainDto and three HsTafsil
 * references, Bastankar and Badahkar amounts, and currency amounts with a rate. Clear resets an
 * instance for reuse.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Models;

public class HsArtikle
{
    public long? Code { get; set; }
    public long Sanad_No { get; set; }
    public int SalMali { get; set; }
    /// <summary>
    /// The nested references are created with the instance, so Clear can set their Code directly
    /// without null checks.
    /// </summary>
    public MoainDto Moain { get; set; } = new();
    public HsTafsil Tafsil { get; set; } = new();
    public HsTafsil CostCenter { get; set; } = new();
    public HsTafsil Project { get; set; } = new();
    public decimal Bastankar { get; set; } = 0.0M;
    public decimal Badahkar { get; set; } = 0.0M;
    public decimal? DebitCurrency { get; set; } = 0.0M;
    public decimal? CreditCurrency { get; set; } = 0.0M;
    /// <summary>
    /// Read from LoginInformation.LoginInfo each time an instance is created; Clear sets -1 instead
    /// of restoring this value.
    /// </summary>
    public long CodeArz { get; set; } = LoginInformation.LoginInfo.BaseCurrencyCode;
    public decimal CurrencyRate { get; set; } = 1;
    public string CodeTracking { get; set; }
    public string DateTracking { get; set; }
    public string Summery { get; set; }
    public List<HsTafsil> Tafsils { get; set; } = new();
    public int Radif { get; set; }
    public string SerialCheque { get; set; }
    public string ReferenceTbl { get; set; }
    public string ReferenceKey { get; set; }
    public string CurrencyName { get; set; }
    public int CurrencyDecimalCount { get; set; }
    public int DecimalCount { get; set; }

    /// <summary>
    /// Sets keys to -1, amounts to zero, the rate to 1 and texts to empty. Tafsils, ReferenceTbl,
    /// ReferenceKey, CurrencyName and both decimal counts keep their values, and the nested objects
    /// keep every field except Code.
    /// </summary>
    public void Clear()
    {
        Code = -1;
        Sanad_No = -1;
        SalMali = -1;
        Moain.Code = -1;
        Tafsil.Code = -1;
        CostCenter.Code = -1;
        Project.Code = -1;
        Bastankar = 0.0M;
        Badahkar = 0.0M;
        DebitCurrency = 0.0M;
        CreditCurrency = 0.0M;
        CodeTracking = "";
        DateTracking = "";
        Summery = "";
        Radif = -1;
        SerialCheque = "";
        CodeArz = -1;
        CurrencyRate = 1;
    }
}
