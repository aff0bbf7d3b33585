/*
 * Returns one page of survey questions. The whole request, including the filter model fields and
 * SmallSize, is handed to the question repository's GetDataAsync. This handler never reads
 * SmallSize itself.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;

public class GetAllQuestionsDataQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<QuestionDto>>>
{
	public bool SmallSize { get; set; }
}
internal sealed class GetAllQuestionsDataQueryHandler : IRequestHandler<GetAllQuestionsDataQuery, BaseCommandResponse<ResultSet<QuestionDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetAllQuestionsDataQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<ResultSet<QuestionDto>>> Handle(GetAllQuestionsDataQuery request, CancellationToken cancellationToken)
	{
		// Mapster's Adapt copies the repository's result set into a ResultSet of QuestionDto,
		// matching fields by name.
		return BaseCommandResponse<ResultSet<QuestionDto>>.Success(global::Mapster.TypeAdapter.Adapt<ResultSet<QuestionDto>>((await this._unitOfWorkContext.GetUnitOfWork().QuestionRepository.GetDataAsync(request))));
	}
}
