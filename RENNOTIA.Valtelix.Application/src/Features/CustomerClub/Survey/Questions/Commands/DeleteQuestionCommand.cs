/*
 * Deletes one survey question by id and wraps the repository's boolean result in a success
 * response. A false result therefore still arrives as a success rather than as an error, and the
 * caller must read the data value to learn whether a row was removed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;

public class DeleteQuestionCommand : IRequest<BaseCommandResponse<bool>>
{
	public int Id { get; set; }
}
internal sealed class DeleteQuestionCommandHandler : IRequestHandler<DeleteQuestionCommand, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public DeleteQuestionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<bool>> Handle(DeleteQuestionCommand request, CancellationToken cancellationToken)
	{
		return BaseCommandResponse<bool>.Success(await this._unitOfWorkContext.GetUnitOfWork().QuestionRepository.DeleteByIdentityAsync(request.Id));
	}
}
