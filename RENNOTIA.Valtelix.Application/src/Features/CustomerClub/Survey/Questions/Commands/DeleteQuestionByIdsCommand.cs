/*
 * Deletes several survey questions by id, with one repository call per id, and reports a fixed
 * success message.
 */
using System.Collections.Generic;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;

public class DeleteQuestionByIdsCommand : IRequest<BaseCommandResponse<bool>>
{
	public List<int> Ids { get; set; }
}
internal sealed class DeleteQuestionByIdsCommandHandler : IRequestHandler<DeleteQuestionByIdsCommand, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public DeleteQuestionByIdsCommandHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<bool>> Handle(DeleteQuestionByIdsCommand request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = this._unitOfWorkContext.GetUnitOfWork();
		bool deleted = false;
		// Ids are handled in list order, and a duplicate id is sent to the repository twice. Each
		// pass overwrites deleted, so the response reflects only the last id, and an empty list
		// sends false, still as a success.
		foreach (int id in request.Ids)
		{
			deleted = await unitOfWork.QuestionRepository.DeleteByIdentityAsync(id);
		}
		return BaseCommandResponse<bool>.Success(deleted, "اطلاعات با موفقیت حذف شد");
	}
}
