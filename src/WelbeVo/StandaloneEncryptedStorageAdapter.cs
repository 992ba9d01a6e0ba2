/*
 * Stores the adapter's serialized save data as a single file under Unity's persistent data path.
 * Every load and save finishes synchronously inside the base class's start methods. SaveData adds
 * one to each byte of the already XOR-processed buffer before writing it, and LoadData subtracts
 * one after reading, so DeserializeData gets back the exact bytes that SerializeData produced.
 * Own-GUI requests are not supported and throw.
 */
using System;
using System.IO;
using UnityEngine;

namespace WelbeVo
{
    // Simple storage adapter for standalone builds.
    public class StandaloneEncryptedStorageAdapter : StorageAdapter
    {
        [SerializeField]
        private string fileName = "EncryptedData";

        private bool isInitialized;


        public override bool HasOwnGUI
        {
            get
            {
                return false;
            }
        }
        
        public override bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
        }

        protected string FilePath
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, fileName);
            }
        }

        /// <summary>
        /// This is how many seconds the base class waits before reporting a timeout. Both
        /// operations here report their result before the timer starts, so the timeout check finds
        /// nothing still in progress.
        /// </summary>
        protected override float Timeout
        {
            get { return 5f; }
        }


        public override void Initialize()
        {
            isInitialized = true;
        }

        protected override void LoadData()
        {
            byte[] data = null;
            // A missing file counts as an empty load, not as a failure.
            if (!File.Exists(FilePath))
            {
                NotifyLoadEmpty();
                return;
            }

            bool success = true;
            string failMessage = string.Empty;
            try
            {
                data = File.ReadAllBytes(FilePath);
            }
            catch (Exception e)
            {
                success = false;
                failMessage = e.Message;
            }

            if (data != null)
            {
                // Undoes the +1 that SaveData applied. Byte arithmetic wraps in the default
                // unchecked context, so a stored 0 becomes 255. The loop runs only after a
                // successful read, because data stays null otherwise.
                for (int i = 0; i < data.Length; i++)
                {
                    data[i]--;
                }
            }

            if (success)
            {
                NotifyLoadSuccess(data);
            }
            else
            {
                NotifyLoadFail(failMessage);
            }
        }

        protected override void LoadDataWithOwnGUI()
        {
            throw new InvalidOperationException();
        }

        protected override void SaveData(byte[] data)
        {
            StorageAdapterRequestResult writeResult = StorageAdapterRequestResult.Success;
            // Raises each byte by one in the passed array itself, wrapping 255 to 0. The caller's
            // buffer is changed, not copied.
            for (int i = 0; i < data.Length; i++)
            {
                data[i]++;
            }
            string failMessage = string.Empty;
            try
            {
                File.WriteAllBytes(FilePath, data);
            }
            catch (Exception e)
            {
                writeResult = StorageAdapterRequestResult.Fail;
                failMessage = e.Message;
            }

            if (writeResult == StorageAdapterRequestResult.Success)
            {
                NotifySaveSuccess();
            }
            else if (writeResult == StorageAdapterRequestResult.Fail)
            {
                NotifySaveFail(failMessage);
            }
        }

        protected override void SaveDataWithOwnGUI(byte[] data)
        {
            throw new InvalidOperationException();
        }
    }
}
