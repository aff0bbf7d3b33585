namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;

/// <summary>
/// One employee record (DSKWOR) of the insurance submission file.
/// The summaries below are the captions shown for each field.
/// </summary>
public sealed class DSKWORDto
{
    /// <summary>
    /// Workshop code, ten digits padded with zeros
    /// </summary>
    public string DSW_ID { get; set; }

    /// <summary>
    /// Year of the list, two digits
    /// </summary>
    public int DSW_YY { get; set; }

    /// <summary>
    /// Month of the list
    /// </summary>
    public int DSW_MM { get; set; }

    /// <summary>
    /// Insurance number
    /// </summary>
    public string DSW_ID1 { get; set; }

    /// <summary>
    /// First name
    /// </summary>
    public string DSW_FNAME { get; set; }

    /// <summary>
    /// Last name
    /// </summary>
    public string DSW_LNAME { get; set; }

    /// <summary>
    /// Father's name
    /// </summary>
    public string DSW_DNAME { get; set; }

    /// <summary>
    /// Birth certificate number
    /// </summary>
    public string DSW_IDNO { get; set; }

    /// <summary>
    /// Place of issue of the birth certificate
    /// </summary>
    public string DSW_IDPLC { get; set; }

    /// <summary>
    /// Birth date
    /// </summary>
    public string DSW_BDATE { get; set; }

    /// <summary>
    /// Gender
    /// </summary>
    public string DSW_SEX { get; set; }

    /// <summary>
    /// Nationality
    /// </summary>
    public string DSW_NAT { get; set; }

    /// <summary>
    /// National code
    /// </summary>
    public string PER_NATCOD { get; set; }

    /// <summary>
    /// Insurance job code
    /// </summary>
    public string DSW_JOB { get; set; }

    /// <summary>
    /// Job title
    /// </summary>
    public string DSW_OCP { get; set; }

    /// <summary>
    /// Start date, when it falls in the month of the list
    /// </summary>
    public string DSW_SDATE { get; set; }

    /// <summary>
    /// End date, when it falls in the month of the list
    /// </summary>
    public string DSW_EDATE { get; set; }

    /// <summary>
    /// Days worked
    /// </summary>
    public int DSW_DD { get; set; }

    /// <summary>
    /// Daily wage
    /// </summary>
    public long DSW_ROOZ { get; set; }

    /// <summary>
    /// Monthly wage
    /// </summary>
    public long DSW_MAH { get; set; }

    /// <summary>
    /// Insurable monthly benefits
    /// </summary>
    public long DSW_MAZ { get; set; }

    /// <summary>
    /// Insurable wages and benefits
    /// </summary>
    public long DSW_MASH { get; set; }

    /// <summary>
    /// Total wages and benefits, insurable or not
    /// </summary>
    public long DSW_TOTL { get; set; }

    /// <summary>
    /// Employee share of the premium
    /// </summary>
    public long DSW_BIME { get; set; }

    /// <summary>
    /// Daily years-of-service base pay
    /// </summary>
    public long DSW_INC { get; set; }

    /// <summary>
    /// Marriage allowance
    /// </summary>
    public long DSW_SPOUSE { get; set; }
}
