using UnityEngine;
using SelriRex.Store;

namespace SelriRex.Application
{
    /// <summary>
    /// This script is a utility applies settings at the start of the application.
    /// </summary>
    public class ApplicationStart : MonoBehaviour
    {

        public string preffix = "new_game";

        void Start()
        {
            // Language is set up before the store, which is initialized with the preffix value.
            LanguageManager.Init();
            StoreManager.Initialize(preffix);
        }
    }
}
