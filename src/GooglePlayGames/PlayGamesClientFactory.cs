using GooglePlayGames.BasicApi;
using GooglePlayGames.Android;
using GooglePlayGames.Native;
using GooglePlayGames.OurUtils;
using UnityEngine;

namespace GooglePlayGames {
    internal class PlayGamesClientFactory {
        // This is used for non-test code, so the calling code doesn't have to know
        // about AndroidClient and DummyClient separately.
        internal static IPlayGamesClient GetPlatformPlayGamesClient(
            PlayGamesClientConfiguration config) {
            // In the editor a DummyClient is returned. Everywhere else an AndroidClient is wrapped
            // in a NativeClient, so callers only ever see IPlayGamesClient.
            if (Application.isEditor) {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            } else {
                // instantiate the main portion of our client.
                Logger.d("Creating Android IPlayGamesClient Client");
                var realClient = new AndroidClient();

                // The configuration goes to NativeClient, not to AndroidClient.
                return new NativeClient(config, realClient);
            }
        }
    }
}
