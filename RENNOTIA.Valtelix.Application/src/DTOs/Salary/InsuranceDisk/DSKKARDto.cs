namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;

/// <summary>
/// The workshop record (DSKKAR) of the insurance submission file: one per list, with the totals of its employees.
/// The summaries below are the captions shown for each field.
/// </summary>
public sealed class DSKKARDto
{
    /// <summary>
    /// Workshop code, ten digits padded with zeros
    /// </summary>
    public string DSK_ID { get; set; }

    /// <summary>
    /// Workshop name
    /// </summary>
    public string DSK_NAME { get; set; }

    /// <summary>
    /// Employer name
    /// </summary>
    public string DSK_FARM { get; set; }

    /// <summary>
    /// Workshop address
    /// </summary>
    public string DSK_ADRS { get; set; }

    /// <summary>
    /// Year of the list, two digits
    /// </summary>
    public int DSK_YY { get; set; }

    /// <summary>
    /// Month of the list
    /// </summary>
    public int DSK_MM { get; set; }

    /// <summary>
    /// Number of insured employees
    /// </summary>
    public int DSK_NUM { get; set; }

    /// <summary>
    /// Total days worked
    /// </summary>
    public int DSK_TDD { get; set; }

    /// <summary>
    /// Total daily wages
    /// </summary>
    public long DSK_TROOZ { get; set; }

    /// <summary>
    /// Total monthly wages
    /// </summary>
    public long DSK_TMAH { get; set; }

    /// <summary>
    /// Total insurable monthly benefits
    /// </summary>
    public long DSK_TMAZ { get; set; }

    /// <summary>
    /// Total insurable wages and benefits
    /// </summary>
    public long DSK_TMASH { get; set; }

    /// <summary>
    /// Total wages and benefits, insurable or not
    /// </summary>
    public long DSK_TTOTL { get; set; }

    /// <summary>
    /// Total employee share of the premium
    /// </summary>
    public long DSK_TBIME { get; set; }

    /// <summary>
    /// Total employer share of the premium
    /// </summary>
    public long DSK_TKOSO { get; set; }

    /// <summary>
    /// Total unemployment insurance
    /// </summary>
    public long DSK_BIC { get; set; }

    /// <summary>
    /// Premium rate, in percent
    /// </summary>
    public string DSK_RATE { get; set; }

    /// <summary>
    /// Contract percentage rate
    /// </summary>
    public int DSK_PRATE { get; set; }

    /// <summary>
    /// Total years-of-service base pay
    /// </summary>
    public long DSK_INC { get; set; }

    /// <summary>
    /// Total marriage allowance
    /// </summary>
    public string DSK_SPOUSE { get; set; }
}
