/*
 * Extends AudienceHeaderDto with a club group name.
 */
using static System.Net.Mime.MediaTypeNames;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience
{
    public class MelroriaAudienceHeaderDto : AudienceHeaderDto
    {
        public string ClubGroupName { get; set; }
    }
}
