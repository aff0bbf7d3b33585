/*
 * Returns a fixed menu tree, with the request itself unused and the injected ITranslate used only
 * to localize captions. Items link to their parent through ParentID. Each of the four top-level
 * entries has IsMain set and points to ParentID 1000, which is not created here. Below each
 * top-level entry sits one header item, and below that header sit leaf items that carry an Href, a
 * GhId and OpenInTabPage. The method awaits nothing, so its result is fully built before it
 * returns.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries
{
    public class GetCustomerClubMenuQuery : IRequest<BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
    }
    /// <summary>
    /// Holds no state apart from the translator, so every call rebuilds the same 17 items in the
    /// same order.
    /// </summary>
    internal sealed class GetCustomerClubMenuQueryHandler : IRequestHandler<GetCustomerClubMenuQuery, BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
        private readonly ITranslate translate;
        public GetCustomerClubMenuQueryHandler(ITranslate translate)
        {
            this.translate = translate;
        }
        public async Task<BaseCommandResponse<IEnumerable<SystemMenuDto>>> Handle(GetCustomerClubMenuQuery request, CancellationToken cancellationToken)
        {
            #region local variables


            // Only Data is set later, so every other member of the response keeps whatever default
            // BaseCommandResponse gives it.
            var baseCommandResponse = new BaseCommandResponse<IEnumerable<SystemMenuDto>>();
            // Items are appended parent first, so a consumer reading the list in order meets each
            // ParentID before its children.
            var result = new List<SystemMenuDto>();
            #endregion

            #region معرفی مخاطبان
            // IDs encode depth: top-level 2 has header 21, and leaves 211 and 212 sit under that
            // header. IconId follows ID × 1000, so here 2 gives 2000.
            result.Add(new SystemMenuDto() { ID = 2, Caption = translate.GetValue("مخاطبان"), IsMain = true, IconId = 2000, ParentID = 1000 });

            // Header items carry no Href or GhId. They exist only as the ParentID that groups the
            // leaves below them.
            result.Add(new SystemMenuDto() { ID = 21, Caption = translate.GetValue("مخاطبان"), ParentID = 2, IsHeader = true });

            result.Add(new SystemMenuDto() { ID = 211, Caption = translate.GetValue("گروه مخاطبان"), ParentID = 21, OpenInTabPage = true, GhId = "N_Web_CustomerClub_Groups", Href = "CustomerClub/ClubGroupList" });
            // Points at a General page and selects this module through the query string
            // module=club instead of using a CustomerClub route.
            result.Add(new SystemMenuDto() { ID = 212, Caption = translate.GetValue("مخاطبان"), ParentID = 21, OpenInTabPage = true, GhId = "N_Web_CustomerClub_Contact", Href = "General/AudienceList?module=club" });
            #endregion

            #region معرفی کمپین ها
            // Same numbering as above: 3, then header 31, then one leaf 311, with IconId 3000.
            result.Add(new SystemMenuDto() { ID = 3, Caption = translate.GetValue("کمپین فروش"), IsMain = true, IconId = 3000, ParentID = 1000 });

            result.Add(new SystemMenuDto() { ID = 31, Caption = translate.GetValue("کمپین فروش"), ParentID = 3, IsHeader = true });

            result.Add(new SystemMenuDto() { ID = 311, Caption = translate.GetValue("کمپین فروش"), ParentID = 31, OpenInTabPage = true, GhId = "N_Web_CustomerClub_CampaignList", Href = "CustomerClub/CampaignList" });

            #endregion

            #region معرفی نظرسنجی ها
            result.Add(new SystemMenuDto() { ID = 4, Caption = translate.GetValue("نظر سنجی"), IsMain = true, IconId = 4000, ParentID = 1000 });

            result.Add(new SystemMenuDto() { ID = 41, Caption = translate.GetValue("نظر سنجی"), ParentID = 4, IsHeader = true });

            // This header groups three leaves, 411 to 413, each opening its own CustomerClub page
            // in a tab.
            result.Add(new SystemMenuDto() { ID = 411, Caption = translate.GetValue("نظر سنجی ها"), ParentID = 41, OpenInTabPage = true, GhId = "N_Web_CustomerClub_Survey", Href = "CustomerClub/SurveyList" });
            result.Add(new SystemMenuDto() { ID = 412, Caption = translate.GetValue("نتایج نظر سنجی"), ParentID = 41, OpenInTabPage = true, GhId = "N_Web_CustomerClub_Survey_Result", Href = "CustomerClub/SurveyResult" });
            result.Add(new SystemMenuDto() { ID = 413, Caption = translate.GetValue("سوالات نظر سنجی"), ParentID = 41, OpenInTabPage = true, GhId = "N_Web_CustomerClub_Survey_Question", Href = "CustomerClub/SurveyQuestionList" });
            #endregion

            #region مرکز پیام
            // ID 9 skips the numbers between 4 and 9, but the scheme still holds: header 91,
            // leaves 911 to 913, IconId 9000.
            result.Add(new SystemMenuDto() { ID = 9, Caption = translate.GetValue("مرکز پیام"), IsMain = true, IconId = 9000, ParentID = 1000 });

            result.Add(new SystemMenuDto() { ID = 91, Caption = translate.GetValue("مرکز پیام"), ParentID = 9, IsHeader = true });

            // Both this entry and 912 pass eventCode=10 to shared General pages. Entry 913 passes
            // no eventCode.
            result.Add(new SystemMenuDto() { ID = 911, Caption = translate.GetValue("پیامک ها"), ParentID = 91, OpenInTabPage = true, GhId = "N_Web_CustomerClub_SmsSendAndReceive", Href = "General/SmsSendAndReceiveList?eventCode=10" });
            result.Add(new SystemMenuDto() { ID = 912, Caption = translate.GetValue("متن های پیش فرض"), ParentID = 91, OpenInTabPage = true, GhId = "N_Web_CustomerClub_TemplateList", Href = "General/SmsTemplateList?eventCode=10" });
            result.Add(new SystemMenuDto() { ID = 913, Caption = translate.GetValue("درگاه ارسال پیامک"), ParentID = 91, OpenInTabPage = true, GhId = "N_Web_CustomerClub_SmsCente", Href = "General/SmsSendingPortSave" });

            #endregion


            // The List is exposed through the IEnumerable-typed Data property.
            baseCommandResponse.Data = result;

            return baseCommandResponse;
        }
    }
}
