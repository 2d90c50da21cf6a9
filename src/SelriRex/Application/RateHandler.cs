/*
 * Execute opens the Play Store details page through a market URL whose package id is a fixed
 * prefix followed by googlePlayId.
 */
using UnityEngine;

namespace SelriRex.Application
{
    public class RateHandler : MonoBehaviour
    {

        public string appleStoreId;
        public string googlePlayId;
        public string amazonStoreId;
        public string windowsStoreId;
        public string windowsPhoneId;

        public void Execute()
        {
            UnityEngine.Application.OpenURL(string.Format("market://details?id=com.selrirex.{0}", googlePlayId));
        }

    }
}
