/*
 * Stores the game's data as one Google Play saved game named by fileName. Loading and saving both
 * go through OpenSavedGame, which signs the player in when needed and opens the file. The caller's
 * callback then reads or commits the bytes, and the outcome is reported through the base class's
 * Notify methods. The platform's own GUI is not used, so the WithOwnGUI paths throw.
 */
using System;

using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

namespace WelbeVo
{
    /// <summary>
    /// Keeps the data in a Google Play saved game. The platform must be initialized with saved
    /// games enabled, which GooglePlayPlatformInitializer does when it finds this adapter.
    /// </summary>
    public class GooglePlayStorageAdapter : StorageAdapter
    {
        [UnityEngine.SerializeField]
        private string fileName = "SavedGame";

        private bool isInitialized;

        public override bool HasOwnGUI
        {
            get { return false; }
        }

        public override bool IsInitialized
        {
            get { return isInitialized; }
        }

        protected override float Timeout
        {
            get { return 10f; }
        }

        /// <summary>
        /// Does no platform work, so the saved-games configuration must already be in place before
        /// any load or save; otherwise OpenSavedGame fails.
        /// </summary>
        public override void Initialize()
        {
            isInitialized = true;
        }

        protected override void LoadData()
        {
            OpenSavedGame(NotifyLoadFail, (client, metadata) => client.ReadBinaryData(metadata, (status, data) =>
            {
                // A successful read of zero bytes is reported as empty rather than as success,
                // which separates a newly opened file from one that holds stored data.
                if (status != SavedGameRequestStatus.Success)
                    NotifyLoadFail(status.ToString());
                else if (data.Length == 0)
                    NotifyLoadEmpty();
                else
                    NotifyLoadSuccess(data);
            }));
        }

        protected override void LoadDataWithOwnGUI()
        {
            throw new InvalidOperationException();
        }

        protected override void SaveData(byte[] data)
        {
            // The metadata update is built with no changes, so only the bytes are committed.
            OpenSavedGame(NotifySaveFail, (client, metadata) =>
                client.CommitUpdate(metadata, new SavedGameMetadataUpdate.Builder().Build(), data, (status, updated) =>
                {
                    if (status == SavedGameRequestStatus.Success)
                        NotifySaveSuccess();
                    else
                        NotifySaveFail(status.ToString());
                }));
        }

        protected override void SaveDataWithOwnGUI(byte[] data)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Signs in when needed, then opens the saved game and hands it on, or reports why it could not.
        /// </summary>
        private void OpenSavedGame(Action<string> fail, Action<ISavedGameClient, ISavedGameMetadata> opened)
        {
            Action<bool> open = (isSuccess) =>
            {
                // The client is read inside the callback, after sign-in, so a null client here
                // means the platform was initialized without saved games.
                ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
                if (!isSuccess || client == null)
                {
                    // When isSuccess is true but there is no client, sign-in worked and saved
                    // games are off; when it is false, sign-in failed.
                    fail(isSuccess ? "Saved games are not enabled." : "Not signed in.");
                    return;
                }
                // When copies disagree, the one with the longest playtime is kept, and the cached
                // copy may be read in place of the network one.
                client.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, metadata) =>
                {
                    if (status == SavedGameRequestStatus.Success)
                        opened(client, metadata);
                    else
                        fail(status.ToString());
                });
            };

            // If the player is already signed in, the open runs at once; otherwise it runs as the
            // sign-in callback, with the sign-in result.
            if (PlayGamesPlatform.Instance.IsAuthenticated())
                open(true);
            else
                PlayGamesPlatform.Instance.localUser.Authenticate(open);
        }
    }
}
