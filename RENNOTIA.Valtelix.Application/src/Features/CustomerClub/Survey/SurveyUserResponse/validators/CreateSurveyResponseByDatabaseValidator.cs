/*
 * Validates a by-database survey response before it is stored. The single rule rejects a null
 * command, then loads each answer's question from the named database. It fails on the first answer
 * whose question is missing or whose required answer breaks the rules for its rating type, and all
 * failures share one message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.validators;

public class CreateSurveyResponseByDatabaseValidator : AbstractValidator<CreateSurveyResponseByDatabaseCommand>
{
    public CreateSurveyResponseByDatabaseValidator(IUnitOfWorkContext unitOfWorkContext)
    {
        RuleFor(x => x)
            .NotEmpty().WithMessage("لیست پاسخ‌ها نمی‌تواند خالی باشد.")
            .MustAsync(async (details, cancellation) =>
            {
                // Create is called with DatabaseName as given, with no fallback to the current
                // unit of work for an empty name.
                var unitOfWork = unitOfWorkContext.Create(details.DatabaseName);
                foreach (var detail in details.Data.Response_Detail)
                {
                    var question = await unitOfWork.QuestionRepository
                        .GetByIdAsync(detail.QuestionId);

                    if (question == null)
                        return false; // سوال پیدا نشد

                    // Answers to optional questions are not checked beyond the question existing.
                    if (question.IsRequired)
                    {
                        // Descriptive answers need non-blank text whose length lies within the
                        // optional min and max bounds, both inclusive; for example, with min 3 and
                        // max 10, a 2-character answer fails and a 10-character one passes.
                        if (question.Rating == RatingType.descriptive)
                        {
                            if (string.IsNullOrWhiteSpace(detail.ResponseText))
                                return false;

                            if (question.AnswerMinLength != null &&
                                detail.ResponseText.Length < question.AnswerMinLength.Value)
                                return false;

                            if (question.AnswerMaxLength != null &&
                                detail.ResponseText.Length > question.AnswerMaxLength.Value)
                                return false;
                        }
                        else if (question.Rating == RatingType.choice_question)
                        {
                            if (detail.QuestionOptionsId == null)
                                return false;
                        }
                        else
                        {
                            // Every other rating type needs a value, and types not listed below
                            // accept any value. Example: 7 fails for stars_5 but passes for
                            // number_1_10.
                            if (detail.RatingValue == null)
                                return false;

                            switch (question.Rating)
                            {
                                case RatingType.stars_5:
                                case RatingType.hearts_5:
                                case RatingType.emoji:
                                    if (detail.RatingValue < 1 || detail.RatingValue > 5)
                                        return false;
                                    break;

                                case RatingType.number_1_10:
                                    if (detail.RatingValue < 1 || detail.RatingValue > 10)
                                        return false;
                                    break;

                                case RatingType.number_1_5:
                                    if (detail.RatingValue < 1 || detail.RatingValue > 5)
                                        return false;
                                    break;
                            }
                        }
                    }
                }

                // Reaching this point means every answer passed, including when Response_Detail is
                // empty.
                return true;
            })
            .WithMessage("برخی پاسخ‌ها معتبر نیستند.");
    }
}
