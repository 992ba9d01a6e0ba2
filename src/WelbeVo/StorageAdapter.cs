/*
 * Base component for save/load back ends. It turns IStorageData objects into JSON and XORs the
 * UTF-8 bytes with a device-derived byte sequence. The bytes then go to the abstract LoadData or
 * SaveData, which a subclass implements. Subclasses report back through the protected Notify
 * methods, which clear the in-progress flag and raise both the specific event and the combined
 * OnLoad or OnSave event. Only one request runs at a time: a load asked for during a save waits
 * for it, saves asked for during a save collapse into one pending save, and saves asked for during
 * a load are rejected. Each start also arms a Timeout coroutine that fails the request if no
 * Notify call arrives in time.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace WelbeVo
{
    public abstract class StorageAdapter : MonoBehaviour, IStorageAdapter
    {
        public event Action<IStorageAdapter, StorageAdapterRequestResult, object> OnLoad;
        public event Action OnLoadEmpty;
        public event Action<string> OnLoadFail;
        public event Action<object> OnLoadSuccess;
        public event Action<IStorageAdapter, StorageAdapterRequestResult, object> OnSave;
        public event Action<string> OnSaveFail;
        public event Action OnSaveSuccess;

        /// <summary>
        /// This is the type that loaded JSON is deserialized into. Load calls and directly started
        /// saves set it, and it is read when the load completes, not when the load was requested.
        /// </summary>
        private Type dataType;
        /// <summary>
        /// Holds only the latest save requested while another save is running; each new request
        /// replaces it.
        /// </summary>
        private object pendingSaveData;
        private bool isSavingInProgress;
        private bool isLoadingInProgress;
        /// <summary>
        /// Set when a load is requested during a save. NotifySaveResult starts the deferred load
        /// once no queued save remains.
        /// </summary>
        private bool isLoadWaiting;

        /// <summary>
        /// Incremented for each started load, so a timeout coroutine can tell whether its own
        /// request is still the current one.
        /// </summary>
        private int loadRequestCounter;
        private int saveRequestCounter;


        public abstract bool HasOwnGUI { get; }
        public abstract bool IsInitialized { get; }
        protected abstract float Timeout { get; }


        public abstract void Initialize();

        public void Load<T>() where T : IStorageData
        {
            // This is assigned before the checks below. Even a call ignored because a load is
            // already running changes the type that the running load deserializes to.
            dataType = typeof(T);
            if (isLoadingInProgress)
            {
                Debug.Log("Load. Already loading");
            }
            else if (isSavingInProgress)
            {
                Debug.Log("Load. Saving in progress");
                // The load is not started now. NotifySaveResult resumes it through
                // StartLoadingData after the save and any queued save finish.
                isLoadWaiting = true;
            }
            else
            {
                Debug.Log("New load");
                StartLoadingData();
            }
        }

        public void LoadWithOwnGUI<T>() where T : IStorageData
        {
            dataType = typeof(T);
            if (isLoadingInProgress)
            {
                Debug.Log("Load. Already loading");
            }
            else if (isSavingInProgress)
            {
                Debug.Log("Load. Saving in progress");
                isLoadWaiting = true;
            }
            else
            {
                Debug.Log("New load");
                StartLoadingDataWithOwnGUI();
            }
        }

        /// <summary>
        /// Boxes gameData to object. T becomes dataType only when this call starts a save directly,
        /// not when the save is queued.
        /// </summary>
        public void Save<T>(T gameData) where T : IStorageData
        {
            SaveSerializedObject(gameData, typeof(T));
        }

        public void SaveWithOwnGUI<T>(T gameData) where T : IStorageData
        {
            SaveSerializedObjectWithOwnGUI(gameData, typeof(T));
        }


        protected void NotifyLoadEmpty()
        {
            // The guard drops reports for a request that is already closed, such as a subclass
            // answering after the timeout has failed it.
            if (isLoadingInProgress)
            {
                Debug.LogFormat("{0}: Empty load.", GetType());
                isLoadingInProgress = false;
                if (OnLoadEmpty != null)
                {
                    OnLoadEmpty();
                }
                if (OnLoad != null)
                {
                    OnLoad(this, StorageAdapterRequestResult.Empty, null);
                }
            }
        }

        protected void NotifyLoadFail(string failMessage)
        {
            if (isLoadingInProgress)
            {
                Debug.LogFormat("{0}: Load failed. {1}", GetType(), failMessage);
                isLoadingInProgress = false;
                if (OnLoadFail != null)
                {
                    OnLoadFail(failMessage);
                }
                if (OnLoad != null)
                {
                    OnLoad(this, StorageAdapterRequestResult.Fail, failMessage);
                }
            }
        }

        protected void NotifyLoadSuccess(byte[] binaryData)
        {
            if (isLoadingInProgress)
            {
                Debug.LogFormat("{0}: Load success. Data size: {1} bytes.", new object[] { GetType(), binaryData != null ? binaryData.Length : 0 });
                isLoadingInProgress = false;
                object deserializedData = null;
                // A null or empty byte array still counts as success and delivers null data
                // instead of being deserialized.
                if (binaryData != null && binaryData.Length > 0)
                {
                    deserializedData = DeserializeData(binaryData, dataType);
                }

                if (OnLoadSuccess != null)
                {
                    OnLoadSuccess(deserializedData);
                }
                if (OnLoad != null)
                {
                    OnLoad(this, StorageAdapterRequestResult.Success, deserializedData);
                }
            }
        }

        protected void NotifySaveFail(string failMessage)
        {
            if (isSavingInProgress)
            {
                NotifySaveResult(StorageAdapterRequestResult.Fail, failMessage);
            }
        }

        protected void NotifySaveSuccess()
        {
            if (isSavingInProgress)
            {
                NotifySaveResult(StorageAdapterRequestResult.Success, string.Empty);
            }
        }

        /// <summary>
        /// Reverses SerializeData. XOR with the same byte sequence undoes itself, so calling
        /// Encrypter again restores the UTF-8 JSON. The array is modified in place before decoding.
        /// </summary>
        protected static object DeserializeData(byte[] binaryData, Type dataType)
        {
            Encrypter(binaryData);
            var json = Encoding.UTF8.GetString(binaryData);
            return JsonUtility.FromJson(json, dataType);
        }

        /// <summary>
        /// Converts the object's serializable fields to JSON with JsonUtility, then to UTF-8, then
        /// XORs the bytes in place. Subclasses receive this buffer in SaveData.
        /// </summary>
        protected static byte[] SerializeData(object data)
        {
            var json = JsonUtility.ToJson(data);
            var binaryData = Encoding.UTF8.GetBytes(json);
            Encrypter(binaryData);
            return binaryData;
        }

        /// <summary>
        /// XORs every byte with a 128-byte sequence from System.Random seeded by the hash of
        /// SystemInfo.deviceUniqueIdentifier. The sequence is rebuilt on each call, so both
        /// directions use the same bytes. Byte i uses entry i % 128, so byte 130 uses entry 2. A
        /// null array throws ArgumentNullException.
        /// </summary>
        protected static void Encrypter(byte[] data)
        {
            var key = SystemInfo.deviceUniqueIdentifier.GetHashCode();
            var r = new System.Random(key);
            var randBytes = new byte[128];
            r.NextBytes(randBytes);

            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            for (var i = 0; i < data.Length; i++)
            {
                data[i] = (byte)(data[i] ^ randBytes[i % randBytes.Length]);
            }
        }

        private void NotifySaveResult(StorageAdapterRequestResult result, string message)
        {
            // Cleared first so that the queued save below passes SaveSerializedObject's
            // isSavingInProgress check and actually starts.
            isSavingInProgress = false;

            // When a save is queued, the result of the save that just finished is not reported.
            // Listeners only hear the outcome of the last save in the chain, and a waiting load
            // starts only after that save.
            if (pendingSaveData != null)
            {
                var requestData = pendingSaveData;
                pendingSaveData = null;
                SaveSerializedObject(requestData, dataType);
            }
            else
            {
                if (result == StorageAdapterRequestResult.Success)
                {
                    Debug.LogFormat("{0}: Save success.", GetType());
                    if (OnSaveSuccess != null)
                    {
                        OnSaveSuccess();
                    }
                    if (OnSave != null)
                    {
                        OnSave(this, StorageAdapterRequestResult.Success, null);
                    }
                }
                else if (StorageAdapterRequestResult.Fail == result)
                {
                    Debug.LogFormat("{0}: Save failed. {1}", GetType(), message);
                    if (OnSaveFail != null)
                    {
                        OnSaveFail(message);
                    }
                    if (OnSave != null)
                    {
                        OnSave(this, StorageAdapterRequestResult.Fail, message);
                    }
                }

                // The deferred load starts after a failed save as well as after a successful one.
                if (isLoadWaiting)
                {
                    isLoadWaiting = false;
                    StartLoadingData();
                }
            }
        }

        private void SaveSerializedObject(object game, Type type)
        {
            // A save during a load is dropped. Only OnSaveFail is raised, OnSave is not, and
            // nothing is queued.
            if (isLoadingInProgress)
            {
                Debug.Log("Save. Loading in progress");
                if (OnSaveFail != null)
                {
                    OnSaveFail("Loading already in progress");
                }
            }
            else if (isSavingInProgress)
            {
                Debug.Log("Save. Already saving");
                // For example, three saves issued while one is in flight leave only the third
                // here, so the first and second are never written.
                pendingSaveData = game;
            }
            else
            {
                Debug.Log("Starting new save");
                dataType = type;
                var data = SerializeData(game);
                StartSavingData(data);
            }
        }

        private void SaveSerializedObjectWithOwnGUI(object game, Type type)
        {
            if (isLoadingInProgress)
            {
                Debug.Log("Save. Loading in progress");
                if (OnSaveFail != null)
                {
                    OnSaveFail("Loading already in progress");
                }
            }
            else if (isSavingInProgress)
            {
                Debug.Log("Save. Already saving");
                pendingSaveData = game;
            }
            else
            {
                Debug.Log("Starting new save");
                dataType = type;
                var data = SerializeData(game);
                StartSavingDataWithOwnGUI(data);
            }
        }

        /// <summary>
        /// LoadData may notify before it returns, as the standalone adapter does. The flag is set
        /// first so that this notification is accepted.
        /// </summary>
        private void StartLoadingData()
        {
            isLoadingInProgress = true;

            LoadData();

            // The counter is bumped after LoadData so each timer matches its own request. Suppose
            // load 1 completes quickly and load 2 starts before load 1's timer elapses, making the
            // counter 2. When timer 1 fires, it sees 1 ≠ 2 and does nothing, leaving load 2's own
            // timer in charge.
            loadRequestCounter++;
            StartCoroutine(StartLoadingTimeout(loadRequestCounter));
        }

        private void StartSavingData(byte[] data)
        {
            isSavingInProgress = true;

            SaveData(data);

            saveRequestCounter++;
            StartCoroutine(StartSavingTimeout(saveRequestCounter));
        }

        private void StartLoadingDataWithOwnGUI()
        {
            isLoadingInProgress = true;

            LoadDataWithOwnGUI();

            loadRequestCounter++;
            StartCoroutine(StartLoadingTimeout(loadRequestCounter));
        }

        private void StartSavingDataWithOwnGUI(byte[] data)
        {
            isSavingInProgress = true;

            SaveDataWithOwnGUI(data);

            saveRequestCounter++;
            StartCoroutine(StartSavingTimeout(saveRequestCounter));
        }

        /// <summary>
        /// Fails the load through NotifyLoadFail only if that same request is still running after
        /// Timeout seconds.
        /// </summary>
        private IEnumerator StartLoadingTimeout(int requestIdentifier)
        {
            yield return new WaitForSeconds(Timeout);
            if (isLoadingInProgress && requestIdentifier == loadRequestCounter)
            {
                NotifyLoadFail("Load timeout.");
            }
        }

        /// <summary>
        /// Request matching works as in the load timeout. Failing through NotifySaveFail also lets
        /// a queued save or a waiting load proceed.
        /// </summary>
        private IEnumerator StartSavingTimeout(int requestIdentifier)
        {
            yield return new WaitForSeconds(Timeout);
            if (isSavingInProgress && requestIdentifier == saveRequestCounter)
            {
                NotifySaveFail("Save timeout.");
            }
        }


        protected abstract void LoadData();
        protected abstract void LoadDataWithOwnGUI();
        protected abstract void SaveData(byte[] data);
        protected abstract void SaveDataWithOwnGUI(byte[] data);
    }
}
