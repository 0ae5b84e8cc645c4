// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices (Xbox sign-in and marketplace), which MonoGame
// does not have. Plain: nobody is signed in, message boxes answer at once, and the marketplace answers unpaid,
// so the game stays a trial. Only a test's own call may set SimulateTrialMode to false.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None }

    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode => SimulateTrialMode;

        public static bool IsVisible => false;

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            var result = new MessageBoxResult(state, focusButton);
            callback?.Invoke(result);
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result) => ((MessageBoxResult)result).Button;

        // The marketplace answers unpaid: nothing is bought.
        public static void ShowMarketplace(PlayerIndex player) { }

        class MessageBoxResult : IAsyncResult
        {
            public MessageBoxResult(object state, int button) { AsyncState = state; Button = button; }
            public int? Button { get; }
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle => null;
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        public GameDefaults GameDefaults { get; } = new GameDefaults();
    }

    public class SignedInGamerCollection
    {
        // Nobody signs in on this machine.
        public SignedInGamer this[PlayerIndex index] => null;
    }

    public class GameDefaults
    {
        public bool InvertYAxis { get; }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class AvatarRenderer { }

    public class AvatarDescription { }
}

namespace Microsoft.Xna.Framework.Net { }

namespace Microsoft.Xna.Framework.Storage { }
