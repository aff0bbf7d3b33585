/*
 * A notice for a web user on a channel: its identifiers, the user's name, subject, campaign name,
 * body, expiry, web link, picture URL, Tozihat text, font colour and optional raw image bytes.
 * Dates are held as text, not DateTime.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class NoticeOrderItem
{
    public long ChannelCode         { get; set; }
    public long Code                { get; set; }
    public int CodeNotice          { get; set; }
    public long CodeWebUser         { get; set; }
    public string NameWebUser       { get; set; }
    public string RegDateTime            { get; set; }
    public string Subject           { get; set; }
    public string NameCampaign      { get; set; }
    public string Body              { get; set; }
    public string ExpireDate             { get; set; }
    public string WebLink           { get; set; }
    public string PicUrl            { get; set; }
    public string Tozihat           { get; set; }
    public string FontColor         { get; set; }
    public byte[] Image             { get; set; }
}
