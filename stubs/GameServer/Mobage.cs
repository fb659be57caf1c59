// Stand-in for the game server (not the real server): the Mobage sign-in endpoint. A Mobage user is
// bound to the game account that first signs in with it; a later sign-in with the same Mobage user
// from another device gets that account's login token.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        void RegisterMobage()
        {
            Route("/mobage_native/update_login_info.php", UpdateLoginInfoMobage);
        }

        JObject UpdateLoginInfoMobage(JObject args)
        {
            var mobageUserId = (string)args["mobage_user_id"];
            var account = State.Accounts.Values.FirstOrDefault(a => a.MobageUserId == mobageUserId);
            if (account == null)
            {
                account = State.Account((string)args["login_token"]);
                if (account.MobageUserId != null) throw new ServerError(RETENTION, "");
                account.MobageUserId = mobageUserId;
            }
            return new JObject { ["new_login_token"] = account.LoginToken };
        }
    }
}
