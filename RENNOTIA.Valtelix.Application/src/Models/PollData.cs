/*
 * Data for presenting a poll: its question list plus the PollOrder and PollType records, each with
 * its own code, date range text and active flag.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class PollData
    {
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<PollQuestion> PollQuestions { get; set; }
        public PollOrder PollOrder { get; set; }
        public PollType PollType { get; set; }
    }
    public class PollOrder
    {
        public long Code { get; set; }
        public long CodeType { get; set; }
        public string AzDate { get; set; }
        public string TaDate { get; set; }
        public bool IsActive { get; set; }
        public string Sh1Id { get; set; }
    }
    public class PollType
    {
        public long Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// PollType names these Az_Date and Ta_Date, while PollOrder uses AzDate and TaDate; all
        /// four are strings.
        /// </summary>
        public string Az_Date { get; set; }
        public string Ta_Date { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Each question holds at most six option texts in fixed properties Options1 to Options6, with
    /// its order in the integer Radif.
    /// </summary>
    public class PollQuestion
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public long CodeType { get; set; }
        public string Descr { get; set; }
        public string Options1 { get; set; }
        public string Options2 { get; set; }
        public string Options3 { get; set; }
        public string Options4 { get; set; }
        public string Options5 { get; set; }
        public string Options6 { get; set; }
        public int Radif { get; set; }
    }
}
