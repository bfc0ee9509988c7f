/*
 * Shows the rate-me panel by activating it when ShowNow is called.
 */
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class RatemeHandler : MonoBehaviour
    {
        public static RatemeHandler instance;

        public GameObject ratemePanel;

        void Awake()
        {
            instance = this;
        }

        public void ShowNow()
        {
            ratemePanel.SetActive(true);
        }
    }
}
