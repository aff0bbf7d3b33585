/*
 * Records a respondent's progress through a survey held in session state. The handler loads the
 * UserSurveyModelDto stored under "survey_" plus the session id and updates the current question
 * number. It then adds or replaces the answer for the current question and writes the model back
 * to the session before returning it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Session;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands
{
    internal sealed class UserSurveyProgressCommandHandler : IRequestHandler<UserSurveyProgressCommand, BaseCommandResponse<UserSurveyModelDto>>
    {
        private readonly ISessionService _session;
        public UserSurveyProgressCommandHandler(ISessionService session)
        {
            _session = session;
        }
        public Task<BaseCommandResponse<UserSurveyModelDto>> Handle(UserSurveyProgressCommand request, CancellationToken cancellationToken)
        {
            string sessionId = request.SessionId;
            string key = $"survey_{sessionId}";
            var surveyLocal = _session.Get<UserSurveyModelDto>(key);

            if (surveyLocal == null)
            {
                // A missing session entry is an error rather than an empty survey, so the survey
                // must already be stored under this key.
                throw new InvalidOperationException("Survey session not found.");
            }



            // Stored values of -2 and -3 are left untouched; any other stored number is replaced
            // by the one sent in the request.
            if (surveyLocal.CurrentQuestionNumber != -2 && surveyLocal.CurrentQuestionNumber != -3)   
            {
                surveyLocal.CurrentQuestionNumber = request.Data.CurrentQuestionNumber;
            }

            var currentAnswer = request.Data.CurrentUserAnswer;

            // With no answer, or a QuestionId of zero or less, the method returns before the
            // session write below.
            if (
                currentAnswer == null ||
                currentAnswer.QuestionId <= 0)
            {
                return Task.FromResult(
                    BaseCommandResponse<UserSurveyModelDto>.Success(surveyLocal)
                  );
            }



                // SingleOrDefault throws if two answers share the question id. Because this
                // handler overwrites an existing answer instead of adding another, it never
                // creates such a duplicate itself.
                var existingAnswer = surveyLocal.UserAnswers.SingleOrDefault(x => x.QuestionId == currentAnswer.QuestionId);
            if (existingAnswer == null)
            {

                var answerNew = new UserSurveyAnswersDto()
                {
                    Answer = currentAnswer.Answer,
                    AnswerText = currentAnswer.AnswerText,
                    QuestionId = currentAnswer.QuestionId
                };


                surveyLocal.UserAnswers.Add(answerNew);
            }
            else
            {
                existingAnswer.Answer = currentAnswer.Answer;
                existingAnswer.AnswerText = currentAnswer.AnswerText;
            }
            _session.Set(key, surveyLocal);

            return Task.FromResult(
                BaseCommandResponse<UserSurveyModelDto>.Success(surveyLocal)
              );
        }
    }
}
