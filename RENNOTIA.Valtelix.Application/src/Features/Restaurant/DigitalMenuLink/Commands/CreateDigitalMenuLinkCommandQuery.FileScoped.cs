/*
 * Creates a digital menu link for the current lock serial, unless one already exists for the same
 * mode, menu, hall and table. The handler checks for existing links first. It then picks the
 * server index and database from configuration and login info, builds the domain entity, inserts
 * it, and returns its Id with a translated message.
 */
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands;

public class CreateDigitalMenuLinkCommandQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<int>>
{

}

internal sealed class CreateDigitalMenuLinkCommandQueryHandler : IRequestHandler<CreateDigitalMenuLinkCommandQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly ITokenHelper tokenHelper;
    private readonly IConfiguration _configuration;

    public CreateDigitalMenuLinkCommandQueryHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        ITokenHelper tokenHelper,
        IConfiguration configuration)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.tokenHelper = tokenHelper;
        _configuration = configuration;
    }
    public async Task<BaseCommandResponse<int>> Handle(CreateDigitalMenuLinkCommandQuery request, CancellationToken cancellationToken)
    {

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.DigitalMenuLinkRepository.Get(null,null, tokenHelper.LoginInfo.LockSerial, request.Mode, request.MenuCode, request.HallCode, request.TableCode); 
        int recordId = 0;
        // Any match counts as a duplicate: nothing is inserted, and the response carries Data 0
        // with a translated already-entered message.
        if (result.Any())
        {
            return new BaseCommandResponse<int>() { Data = recordId, Message = translate.GetValue("اطلاعات قبلا وارد شده است") };
        }

        var IsCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value;
        // Cloud mode is on only when Configuration:IsCloud equals "true" ignoring case, so "True"
        // or "TRUE" enable it and a missing value leaves it off.
        bool isCloud = IsCloud != null && IsCloud.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        var connectionSections = _configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>();
        short serverIndex = 0;
        string database = "";
        if (!isCloud)
        {
            serverIndex = tokenHelper.LoginInfo.ConnectionSection.ServerIndex.ToShort(-1);
        }
        if (isCloud)
        {
            // In cloud mode serverIndex stays 0 and the database name is G followed by the lock
            // serial; for example, serial 1234 gives G1234.
            database = "G" + tokenHelper.LoginInfo.LockSerial;
        }
        else
        {
            // On-premise, the login's server index selects an entry in the ConnectionSections
            // list; for example, index 1 uses the second entry's Database.
            database = connectionSections![serverIndex].Database;
        }
        var entity=new global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate.DigitalMenuLink (request.ShortUrl, tokenHelper.LoginInfo.LockSerial, 
            request.Mode.GetValueOrDefault(), request.MenuCode.GetValueOrDefault(), request.HallCode, request.TableCode, serverIndex, database);

        await unitOfWork.DigitalMenuLinkRepository.InsertAsync(entity);
        // Id is read after InsertAsync, so the response returns whatever Id the entity holds once
        // the insert completes.
        recordId = entity.Id;
        return new BaseCommandResponse<int>() { Data = recordId, Message = translate.GetValue("اطلاعات با موفقیت انجام شد")};
    }
}
