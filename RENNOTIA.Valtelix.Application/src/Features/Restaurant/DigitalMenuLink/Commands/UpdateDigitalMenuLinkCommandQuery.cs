/*
 * Updates the digital menu link that matches the current lock serial and the request's mode, menu,
 * hall and table. The handler finds the existing row and resolves the server index and database
 * the same way creation does. It then builds a fresh entity from the request, gives it the stored
 * Id and passes it to UpdateAsync, returning that Id with a translated success message.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands;

public class UpdateDigitalMenuLinkCommandQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<int>>
{

}

internal sealed class UpdateDigitalMenuLinkCommandQueryHandler : IRequestHandler<UpdateDigitalMenuLinkCommandQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly ITokenHelper tokenHelper;
    private readonly IConfiguration _configuration;

    public UpdateDigitalMenuLinkCommandQueryHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        ITokenHelper tokenHelper,
        IConfiguration configuration)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.tokenHelper = tokenHelper;
        _configuration = configuration;
    }
    public async Task<BaseCommandResponse<int>> Handle(UpdateDigitalMenuLinkCommandQuery request, CancellationToken cancellationToken)
    {
         var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.DigitalMenuLinkRepository.Get(null,null, tokenHelper.LoginInfo.LockSerial, request.Mode, request.MenuCode, request.HallCode, request.TableCode); 
        int recordId = 0;
        // An empty lookup and a null first element both return Data -1 with a translated not-found
        // message, and nothing is updated.
        if (!result.Any())
        {
            return new BaseCommandResponse<int>() { Data = -1,  Message = translate.GetValue("اطلاعات یافت نشد ") };
        }
        var dbModel= result.FirstOrDefault();
        if (dbModel==null)
        {
            return new BaseCommandResponse<int>() { Data = -1,  Message = translate.GetValue("اطلاعات یافت نشد ") };
        }
        var IsCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value;
        // Same cloud test as in creation: the IsCloud setting must equal "true", ignoring case;
        // otherwise the on-premise server index and ConnectionSections entry are used.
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
            database = "G" + tokenHelper.LoginInfo.LockSerial;
        }
        else
        {
            database = connectionSections![serverIndex].Database;
        }
        // The entity is not edited from dbModel. Every field is rebuilt from the request and the
        // current login, so ShortUrl, server index and database are all overwritten, and Mode and
        // MenuCode become 0 when null.
        var entity=new global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate.DigitalMenuLink (request.ShortUrl, tokenHelper.LoginInfo.LockSerial, 
            request.Mode.GetValueOrDefault(), request.MenuCode.GetValueOrDefault(), request.HallCode, 
            request.TableCode, serverIndex, database);
        // Copying the stored Id ties the rebuilt entity to the row found above before it is passed
        // to UpdateAsync, and that Id is what the response returns.
        entity.Id=dbModel.Id;
        await unitOfWork.DigitalMenuLinkRepository.UpdateAsync(entity);
        recordId = entity.Id;
        return new BaseCommandResponse<int>() { Data = recordId, Message = translate.GetValue("اطلاعات با موفقیت انجام شد")};
    }
}
