// Stand-in for the maker's WhatsApp sender (SharedKernel.BLL, not served by any registry).
// Plain stand-in: no WhatsApp provider account is configured here, so nothing is sent and the answer is
// the provider-style JSON of a message that was not accepted (its "message" is not "ok").
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SharedKernel.BLL
{
    public static class WhatsAppNotificationHandler
    {
        public static Task<string> SendWhatsAppMessage(int sendWhatsAppMessageSetting, string mobile, string message, int clientCode)
        {
            var response = JsonConvert.SerializeObject(new
            {
                message = "not sent: no WhatsApp provider is configured",
                setting = sendWhatsAppMessageSetting,
                mobile,
                clientCode
            });
            return Task.FromResult(response);
        }
    }
}
