/*
 * A submitted poll answer: one PollAnswerHeader with user, Tozihat, time, type and role fields,
 * plus one PollDetail per question pairing CodeQuestion with the chosen OptionSel.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class PollAnswerData
    {
        public PollAnswerHeader PollAnswer { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<PollDetail> PollDetails { get; set; }
    }
    public class PollAnswerHeader
    {
        public long Code { get; set; }
        public string NameUser { get; set; }
        public string Tozihat { get; set; }
        public string RegDateTime { get; set; }
        public long CodeType { get; set; }
        public bool IsRabet { get; set; }
        public string UserRolls { get; set; }
        public long ShId { get; set; }
        public long ShIdCodeTh { get; set; }
    }
    public class PollDetail
    {
        public long CodeQuestion { get; set; }
        public long OptionSel { get; set; }
    }
}
