/*
 * Reports whether a lock serial is registered and valid. When Configuration:IsCloud is "true", the
 * result is always true and storage is never touched. Otherwise the serial is encoded twice to
 * look up a header, and a missing header yields false. A found header passes only if its decoded
 * fields, joined and re-encoded, equal its stored Z value and its G field decodes to "1".
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

public class IsLockInstalledQuery: IRequest<BaseCommandResponse<bool>>
{
    public string LockSerial { get; set; }

}
 
internal sealed class IsLockInstalledQueryHandler : IRequestHandler<IsLockInstalledQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IConfiguration _configuration;
    

    public IsLockInstalledQueryHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _configuration = configuration;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsLockInstalledQuery request, CancellationToken cancellationToken)
    {

        var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value;
        // The comparison ignores case, so "True" or "TRUE" also skips the check.
        if (isCloud.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {

            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }
        var uow = _unitOfWorkContext.GetUnitOfWork();

        // The lookup key is the serial passed twice through CodeStringDotNet, so headers are found
        // by that doubly encoded form.
        var decodedString = request.LockSerial.CodeStringDotNet().CodeStringDotNet();

        var docL = await uow.LockRepository.GetHeaderAsync( decodedString);
        if (docL == null)
        {
            return new BaseCommandResponse<bool>
            {
                Data = false
            };

        }




        var isLock = true;
        // Id is decoded twice, while A through K are each decoded once.
        var h1G  =docL.Id.DecodeStringDotNet().DecodeStringDotNet();
        var h2G  =docL.A.DecodeStringDotNet();
        var h3G  =docL.B.DecodeStringDotNet();
        var h4G  =docL.C.DecodeStringDotNet();
        var h5G  =docL.D.DecodeStringDotNet();
        var h6G  =docL.E.DecodeStringDotNet();
        var h7G  =docL.F.DecodeStringDotNet();
        var h8G  =docL.G.DecodeStringDotNet();
        var h9G  =docL.H.DecodeStringDotNet();
        var h10G =docL.I.DecodeStringDotNet();
        var h11G =docL.J.DecodeStringDotNet();
        var h12G =docL.K.DecodeStringDotNet();
         
        var prL = docL.Z;

        // The twelve parts are joined in the order Id, A to K and encoded once, so any change in
        // order or in a single part makes the result differ from Z.
        var lock90 = (h1G + h2G + h3G + h4G + h5G + h6G + h7G + h8G + h9G + h10G + h11G + h12G).CodeStringDotNet();

        // Both conditions must hold for true: a mismatch with Z, or a G value other than "1",
        // turns the result false.
        if (lock90 != prL || h8G != "1")
        {
            isLock = false;
        }
         


        return new BaseCommandResponse<bool>
        {
            Data= isLock
        };

    }

}
