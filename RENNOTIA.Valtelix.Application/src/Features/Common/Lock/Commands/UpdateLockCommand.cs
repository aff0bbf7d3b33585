/*
 * Refreshes the locally stored lock record from the remote licence service in non-cloud mode. The
 * serial is encoded twice before the lookup. The returned Sh1 data and each Sh2 entry are copied
 * into a new Sh1 entity, which is then inserted or updated depending on whether its Id already
 * exists. In cloud mode the handler returns true without touching anything.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class UpdateLockCommand : IRequest<BaseCommandResponse<bool>>
{
    public string LockSerial { get; set; }
}

internal sealed class UpdateLockCommandHandler(ITalrozaService talrozaService, IConfiguration configuration, IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<UpdateLockCommand, BaseCommandResponse<bool>>
{
    private ITalrozaService talrozaService = talrozaService;
    private IConfiguration configuration = configuration;
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateLockCommand request, CancellationToken cancellationToken)
    {
        if (configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {
            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // CodeStringDotNet is applied twice in a row, and the service receives the doubly encoded
        // serial rather than the plain one.
        var encryptedLockSerial = request.LockSerial.CodeStringDotNet().CodeStringDotNet();
        var lockSerialInfo = await talrozaService.GetLockSerialInfoAsync(encryptedLockSerial);
        var sh1 = lockSerialInfo.Sh1;
        var lockItem = new Sh1(sh1.Id, sh1.A, sh1.B, sh1.C, sh1.D, sh1.E, sh1.F, sh1.G, sh1.H, sh1.I, sh1.J, sh1.K, sh1.L, sh1.M, sh1.N, sh1.O, sh1.Z);
        // Every Sh2 row from the service is added to the entity before it is saved, so the stored
        // record carries the full list.
        foreach (var sh2Model in lockSerialInfo.Sh2)
        {
            lockItem.AddItem(sh2Model.A, sh2Model.B, sh2Model.C, sh2Model.D, sh2Model.E, sh2Model.F, sh2Model.Z);
        }

        // The existence check and the write are separate awaited calls: an existing Id is updated
        // and any other is inserted.
        if (await unitOfWork.LockRepository.IsEntityExistsAsync(lockItem.Id))
        {
            await unitOfWork.LockRepository.UpdateAsync(lockItem); 
        }
        else
        {
            await unitOfWork.LockRepository.InsertAsync(lockItem);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
}
