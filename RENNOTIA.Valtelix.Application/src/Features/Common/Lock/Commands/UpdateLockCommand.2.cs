/*
 * Refreshes the locally stored copy of a serial's lock information. In cloud mode it returns true
 * at once and stores nothing. Otherwise it fetches the information from the external service and
 * rebuilds it as an Sh1 entity with one item per Sh2 entry. It then saves the entity through
 * LockRepository, updating the row with the same Id or inserting a new one.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class UpdateLockCommand : IRequest<BaseCommandResponse<bool>>
{
    public string LockSerial { get; set; }
}
internal sealed class UpdateLockCommandHandler : IRequestHandler<UpdateLockCommand, BaseCommandResponse<bool>>
{
    private ITalrozaService _talrozaService;
    private IConfiguration _configuration;
    private IUnitOfWorkContext _unitOfWorkContext;
    public UpdateLockCommandHandler(ITalrozaService talrozaService,
        IConfiguration configuration,
        IUnitOfWorkContext unitOfWorkContext)
    {
        _talrozaService = talrozaService;
        _configuration = configuration;
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateLockCommand request, CancellationToken cancellationToken)
    {
        if (_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true",
                StringComparison.CurrentCultureIgnoreCase))
        {
            return new BaseCommandResponse<bool>
            {
                Data = true,
            };
        }
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The serial goes through CodeStringDotNet twice, so the service receives that doubly
        // encoded form rather than the raw serial.
        ShModel login = await _talrozaService.GetLockSerialInfoAsync(request.LockSerial.CodeStringDotNet().CodeStringDotNet());
        Sh1Model model = login.Sh1;

        // Values are passed by position, so their order must match the Sh1 constructor's parameter
        // order.
        var entity = new Sh1(model.Id, model.A, model.B, model.C, model.D, model.E, model.F, model.G, model.H, model.I, model.J, model.K,
            model.L, model.M, model.N, model.O, model.Z);

        // Items are added before saving, so UpdateAsync or InsertAsync receives the entity with
        // its full item list. An empty Sh2 list saves an entity with no added items.
        foreach (var shModel in login.Sh2)
        {
            entity.AddItem(shModel.A, shModel.B, shModel.C, shModel.D, shModel.E, shModel.F, shModel.Z);
        }
        // The Id copied from the service model decides between update and insert.
        if (await unitOfWork.LockRepository.IsEntityExistsAsync(entity.Id))
        {
            await unitOfWork.LockRepository.UpdateAsync(entity);
        }
        else
        {
            await unitOfWork.LockRepository.InsertAsync(entity);
        }
        return new BaseCommandResponse<bool>
        {
            Data = true,
        };
    }

}
