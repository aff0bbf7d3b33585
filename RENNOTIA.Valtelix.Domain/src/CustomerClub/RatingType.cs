/*
 * Rating scales numbered 1 to 7, each with a Persian Description label; names such as stars_5 must
 * be matched exactly when parsed case-sensitively.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum RatingType
{
    [Description("پنج ستاره")]
    stars_5 = 1,
    [Description("پنج قلب")]
    hearts_5 = 2,
    [Description("ایموجی")]
    emoji = 3,
    [Description("اعداد یک تا پنج")]
    number_1_5 = 4,
    [Description("اعداد یک تا ده")]
    number_1_10 = 5,
    [Description("گزینه ای")]
    choice_question = 6,
    [Description("تشریحی")]
    descriptive = 7
}
