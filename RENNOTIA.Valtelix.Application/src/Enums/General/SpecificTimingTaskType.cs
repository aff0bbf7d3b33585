/*
 * Values run from 2 to 6; neither 0 nor 1 has a member.
 */
namespace RENNOTIA.Valtelix.Application.Enums.General;

public enum SpecificTimingTaskType
{
    CorrespondenceBirthDate = 2,
    OrderCountAlarm = 3,
    IssuedChequeDate = 4,
    ReceivedChequeDate = 5,
    CurrentTime = 6
}
