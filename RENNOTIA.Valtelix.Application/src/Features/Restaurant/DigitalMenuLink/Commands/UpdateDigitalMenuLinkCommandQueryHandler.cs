/*
 * Updates an existing digital menu link. The handler finds the stored link that matches the
 * request's lock serial, mode, menu, hall and table. It then picks the target database from the
 * IsCloud setting and the login, builds a new link entity from the request with the found row's
 * Id, and saves it through the repository. The response carries the saved Id, or -1 with a
 * not-found message when no row matches.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands;
internal sealed class UpdateDigitalMenuLinkCommandQueryHandler : IRequestHandler<UpdateDigitalMenuLinkCommandQuery, BaseCommandResponse<int>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    private ITokenHelper _tokenHelper;
    private IConfiguration _configuration;
    public UpdateDigitalMenuLinkCommandQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
        _configuration = configuration;
    }

    public async Task<BaseCommandResponse<int>> Handle(UpdateDigitalMenuLinkCommandQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.DigitalMenuLinkRepository.Get(lockSerial: request.LockSerial, mode: request.Mode, menuCode: request.MenuCode, hallCode: request.HallCode, tableCode: request.TableCode);

        int id = 0;
        // An empty lookup and a null first element both end in Data -1 with the same translated
        // message, before any configuration is read.
        if (!result.Any())
        {
            return new BaseCommandResponse<int> { Data = -1, Message = _translate.GetValue("اطلاعات یافت نشد ") };
        }
        var list = result.FirstOrDefault();
        if (list == null)
        {
            return new BaseCommandResponse<int> { Data = -1, Message = _translate.GetValue("اطلاعات یافت نشد ") };
        }
        var cloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value;
        // Cloud mode holds only when Configuration:IsCloud exists and equals true in any letter
        // case; a missing key or any other value means not cloud.
        var isCloud = (cloud != null && cloud.Equals("true", StringComparison.CurrentCultureIgnoreCase));

        var datasource = _configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>();
        short serverIndex = 0;
        string database = "";
        if (!isCloud)
        {
            serverIndex = _tokenHelper.LoginInfo.ConnectionSection.ServerIndex.ToShort(-1);

        }
        if (isCloud)
        {
            // In cloud mode the database name is G followed by the login's lock serial, so serial
            // 5021 gives G5021, and the server index stays 0.
            database = "G" + _tokenHelper.LoginInfo.LockSerial;
        }
        else
        {
            // Otherwise the login's server index selects an entry in ConnectionSections. It must
            // be a valid position in that list, or the indexer throws.
            database = datasource[serverIndex].Database;
        }


        // The entity takes its lock serial from the login, while the lookup above used the
        // request's lock serial. A null Mode or MenuCode becomes the default value of its type.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate.DigitalMenuLink(request.ShortUrl, _tokenHelper.LoginInfo.LockSerial, request.Mode.GetValueOrDefault(), request.MenuCode.GetValueOrDefault(), request.HallCode, request.TableCode, serverIndex, database);
        // Only the Id is taken from the found row; every other value comes from the request and
        // the login.
        entity.Id = list.Id;
        await unitOfWork.DigitalMenuLinkRepository.UpdateAsync(entity);
        id = entity.Id;

        return new BaseCommandResponse<int> { Data = id, Message = _translate.GetValue("اطلاعات با موفقیت انجام شد") };
    }
}
