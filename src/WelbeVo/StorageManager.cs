/*
 * Collects every StorageAdapter component on its own GameObject and initializes them one per
 * frame. It then forwards their combined OnLoad and OnSave events through its own events of the
 * same shape. Initialize must be called first: until the list is filled, GetAdapter and
 * SetCurrentAdapter throw and SaveOnAllStorages does nothing. IsInitialized and OnInitialize
 * signal when every adapter has been initialized and subscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelbeVo
{
    public class StorageManager : MonoBehaviour
    {
        /// <summary>
        /// Null until SetCurrentAdapter succeeds. Nothing in this class loads or saves through it.
        /// </summary>
        private StorageAdapter currentStorageAdapter;
        private bool isInitialized;

        private readonly List<StorageAdapter> storageAdapters = new List<StorageAdapter>();


        public StorageAdapter Current
        {
            get
            {
                return currentStorageAdapter;
            }
        }

        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
        }


        public event Action OnInitialize;
        public event Action<IStorageAdapter, StorageAdapterRequestResult, object> OnLoad;
        public event Action<IStorageAdapter, StorageAdapterRequestResult, object> OnSave;


        public void Initialize()
        {
            FindAllAdapters();

            StartCoroutine(StartInitialization());
        }

        public T GetAdapter<T>() where T : StorageAdapter
        {
            var result = FindStorageAdapterOfType<T>();
            if (result != null)
            {
                return result;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        public void SetCurrentAdapter<T>() where T : StorageAdapter
        {
            var result = FindStorageAdapterOfType<T>();
            if (result != null)
            {
                currentStorageAdapter = result;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }


        private void FindAllAdapters()
        {
            // Unity fills the list with the StorageAdapter components on this GameObject, so
            // adapters on child objects are not included.
            GetComponents(storageAdapters);
        }
        /// <summary>
        /// Returns the first adapter in list order that is T or derives from T, or null if there is
        /// none.
        /// </summary>
        private T FindStorageAdapterOfType<T>() where T : StorageAdapter
        {
            for (int i = 0; i < storageAdapters.Count; i++)
            {
                if (storageAdapters[i] is T)
                {
                    return (T)storageAdapters[i];
                }
            }
            return null;
        }

        public void SaveOnAllStorages<T>(T saveData) where T : IStorageData
        {
            // Each adapter applies its own busy rules. An adapter that is loading rejects this
            // save while the others write it.
            for (int i = 0; i < storageAdapters.Count; i++)
            {
                storageAdapters[i].Save(saveData);
            }
        }



        private IEnumerator StartInitialization()
        {
            for (int i = 0; i < storageAdapters.Count; i++)
            {
                // Waits one frame before each adapter, so initializing n adapters spans n frames
                // and OnInitialize fires after the last one.
                yield return null;
                storageAdapters[i].Initialize();
                storageAdapters[i].OnLoad += this.OnStorageAdapterLoaded;
                storageAdapters[i].OnSave += this.OnStorageAdapterSaved;
            }

            isInitialized = true;
            if (OnInitialize != null)
            {
                OnInitialize();
            }
        }

        /// <summary>
        /// Re-raises an adapter's result unchanged. The adapter argument tells listeners which back
        /// end answered, since all adapters feed this one event.
        /// </summary>
        private void OnStorageAdapterLoaded(IStorageAdapter adapter, StorageAdapterRequestResult result, object data)
        {
            if (OnLoad != null)
            {
                OnLoad(adapter, result, data);
            }
        }

        private void OnStorageAdapterSaved(IStorageAdapter adapter, StorageAdapterRequestResult result, object data)
        {
            if (OnSave != null)
            {
                OnSave(adapter, result, data);
            }
        }
    }
}
