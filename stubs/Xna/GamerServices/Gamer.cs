// Stand-in for the XNA Framework 3.1: gamers and sign-in. There is no Live: when the
// GamerServicesComponent is initialized one local gamer is signed in on pad one, with the gamertag
// from the environment variable XNA_GAMERTAG or else the user name, and SignedInGamer.SignedIn is
// raised. Nobody signs out. Game.Run starts with no gamer signed in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            SignedInGamer.SignInLocal();
            base.Initialize();
        }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public string Gamertag { get; internal set; }
    }

    public sealed class SignedInGamer : Gamer
    {
        SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
            Avatar = new AvatarDescription(new byte[0]);
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public AvatarDescription Avatar { get; private set; }

        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        internal static void SignInLocal()
        {
            if (SignedInGamers[PlayerIndex.One] != null)
                return;
            string tag = Environment.GetEnvironmentVariable("XNA_GAMERTAG");
            SignedInGamer gamer = new SignedInGamer(string.IsNullOrEmpty(tag) ? Environment.UserName : tag, PlayerIndex.One);
            SignedInGamers.Add(gamer);
            if (SignedIn != null)
                SignedIn(null, new SignedInEventArgs(gamer));
        }
    }

    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection()
            : base(new List<SignedInGamer>())
        {
        }

        /// <summary>The gamer signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                    if (gamer.PlayerIndex == index)
                        return gamer;
                return null;
            }
        }

        internal void Add(SignedInGamer gamer) { Items.Add(gamer); }
        internal void Clear() { Items.Clear(); }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; private set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
    }
}
