using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyLink;

/// <summary>
/// A stored survey link for one customer: the link and the survey, lock serial and database it
/// opens.
/// </summary>
[Table("Club_SurveyLinkStore")]
public class SurveyLinkStore
{
    public int Id { get; set; }
    public string Link { get; set; } = null!;
    public int SurveyId { get; set; }
    public long CustomerCode { get; set; }
    public string LockSerial { get; set; } = null!;
    public int DatabaseIndex { get; set; }

    public SurveyLinkStore()
    {
    }

    public SurveyLinkStore(string link, int surveyId, long customerCode, string lockSerial, int databaseIndex)
    {
        Link = link;
        SurveyId = surveyId;
        CustomerCode = customerCode;
        LockSerial = lockSerial;
        DatabaseIndex = databaseIndex;
    }
}
