/*
 * Carries the Code of one production request, and declares the fields of its MediatR handler,
 * which holds a unit-of-work context and a translator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;



namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;



public class DeleteRequestCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code is a non-nullable long, so it is 0 when omitted.
    /// </summary>
    public long Code { get; set; }

}

internal sealed partial class DeleteRequestCommandHandler : IRequestHandler<DeleteRequestCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
}
