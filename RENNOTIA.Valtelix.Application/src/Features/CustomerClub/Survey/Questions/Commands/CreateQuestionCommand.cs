/*
 * Creates a survey question from a QuestionDto and returns its new id. The rating decides whether
 * the submitted options are kept. The normalised DTO is then turned into a Question entity with
 * its options, and the entity is inserted through the unit of work's question repository.
 */
using System.Linq;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;

public class CreateQuestionCommand : IRequest<BaseCommandResponse<int>>
{
	public QuestionDto Data { get; set; }
}
internal sealed class CreateQuestionCommandHandler : IRequestHandler<CreateQuestionCommand, BaseCommandResponse<int>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public CreateQuestionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<int>> Handle(CreateQuestionCommand request, CancellationToken cancellationToken)
	{
		// Rating values 1 to 5 are scale types that carry no options, so any sent options are
		// dropped: a rating of 3 with two options is saved with none.
		if ((int)request.Data.Rating > 0 && (int)request.Data.Rating < 6)
		{
			request.Data.Options.Clear();
		}
		else
		{
			// Any other rating is recomputed: choice_question when options were sent, otherwise
			// descriptive. A rating of 0 with no options becomes descriptive.
			request.Data.Rating = (request.Data.Options.Any() ? RatingType.choice_question : RatingType.descriptive);
		}
		IUnitOfWork unitOfWork = this._unitOfWorkContext.GetUnitOfWork();
		Question entity = new Question(request.Data.QuestionTitle, request.Data.QuestionText, request.Data.IsMultiSelect, request.Data.Rating, request.Data.IsRequired, request.Data.AnswerMaxLength, request.Data.AnswerMinLength);
		foreach (QuestionOptionDto option in request.Data.Options)
		{
			entity.AddOption(option.Text, option.Id, option.OrderNo);
		}
		await unitOfWork.QuestionRepository.InsertAsync(entity);
		// The id is read from the entity only after InsertAsync has finished.
		return BaseCommandResponse<int>.Success(entity.Id);
	}
}
