// The scene table: what Unity's scene files would hold, as the components on each scene's root
// objects in the order Unity wakes them. Every scene also holds the common objects.
using System;
using System.Collections.Generic;
using FennoRo.Models;

namespace FennoRo.Host
{
    public static class Scenes
    {
        public const string First = "Initialize";

        // The objects each scene holds besides its own (WebHookController wakes before CommonObject).
        public static readonly Type[] Common = { typeof(WebHookController), typeof(SceneChanger), typeof(Fader), typeof(CommonObject) };

        public class Scene
        {
            public Type[] Roots;
            public bool Footer;    // in-game scenes have the footer, whose Start fades the scene in
        }

        public static readonly Dictionary<string, Scene> Table = new Dictionary<string, Scene>
        {
            { First, new Scene { Roots = new[] { typeof(SharedObject), typeof(ConfigReader), typeof(TermDefinition), typeof(WebHookController), typeof(SceneChanger), typeof(Fader), typeof(CommonObject), typeof(SoundManager), typeof(InitializeController) } } },
            { "ForceLogin", new Scene { Roots = new[] { typeof(ForceLoginController) } } },
            { "City", new Scene { Roots = new[] { typeof(CityController) }, Footer = true } },
        };

        // Scenes the code names whose code is not in the first commit.
        public static readonly string[] NotInBuild = { "Quest", "Profile", "ProfileForMap", "Offer", "Option", "Opening", "MobageLogin", "LeagueDuel", "TakeOverWorld", "TakeOverUserRegistration" };
    }
}
