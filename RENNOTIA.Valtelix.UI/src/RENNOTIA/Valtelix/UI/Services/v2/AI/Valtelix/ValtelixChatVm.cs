/*
 * Extends SessionIdVm with one more settable field: the text of the user's chat message.
 */
using RENNOTIA.Valtelix.UI.Models.v2;

namespace RENNOTIA.Valtelix.UI.Services.v2.AI.Valtelix
{
	public class ValtelixChatVm : SessionIdVm
    {       
        /// <summary>
        /// پیام کاربر
        /// </summary>
        public string Message { get; set; }
    }
}
