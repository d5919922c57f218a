// Stand-in for the DiscordPresence plug-in that the game's Exemple button calls. It hands the presence on to a
// DiscordRpcClient of the DiscordRichPresence package; with no Discord client running, the client still keeps it.
using DiscordRPC;

namespace DiscordPresence
{
    public static class PresenceManager
    {
        /// <summary>The Discord application the presence is shown for; a setting of the host.</summary>
        public static string applicationId = "1000000000000000000";
        static DiscordRpcClient s_Client;

        public static DiscordRpcClient Client
        {
            get
            {
                if (s_Client == null)
                {
                    s_Client = new DiscordRpcClient(applicationId);
                    s_Client.Initialize();
                }
                return s_Client;
            }
        }

        public static void UpdatePresence(string detail, string state = null) =>
            Client.SetPresence(new RichPresence { Details = detail, State = state });
    }
}
