/*
 * Blocks deletion of a survey that is already used in answer results. The validator checks the
 * command's Id with IsSurveyExistInResult. Only when that is true does it load the matching
 * surveys, so their names can be listed in a translated failure message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
using System;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Validators
{
    public class DeleteSurveyInfoCommandValidator : AbstractValidator<DeleteSurveyInfoCommand>
    {

        public DeleteSurveyInfoCommandValidator(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
        {

            // The unit of work is taken once, when the validator is constructed, and the async
            // rule reuses it on every validation.
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();


            RuleFor(
                    c => c
                    ).CustomAsync(async (command, context, token) =>
                    {



                        if (await unitOfWork.SurveyInfoRepository.IsSurveyExistInResult([command.Id]))
                        {

                            var surveys = await unitOfWork.SurveyInfoRepository.CheckSurveyExistInResult([command.Id]);

                            // Picks the singular word form when exactly one survey comes back and
                            // the plural form otherwise.
                            var surveyWord = surveys.Count == 1 ? "نظر سنجی" : "نظر سنجی های";
                            var error = translate.GetValue("امکان حذف برای " + surveyWord + " زیر وجود ندارد چرا که در پاسخ نامه بکار رفته است") + "\n";
                            // With surveys named A and B, the names follow the translated sentence
                            // one per line, and the message ends with a newline.
                            error = error + String.Join("\n", surveys.Select(r => r.SurveyName)) + "\n";

                            context.AddFailure(error);

                        }
                    });
        }

    }
}
