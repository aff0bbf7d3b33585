/*
 * Request carrying the Serial of one formula to delete; DeleteAllFormulaByProductCommandHandler
 * sends one per formula it lists.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class DeleteFormulaCommand : IRequest<BaseCommandResponse<bool>> {
    #region Properties

    public long Serial { get; set; }

    #endregion
}
