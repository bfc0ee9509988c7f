/*
 * Lists the menus by name and shows one by its index in menus; OpenMenu activates that menu and
 * leaves the others as they are.
 */
using System;
using UnityEngine;

namespace WelbeVel.Menus
{
    public class MenuNameAttribute : PropertyAttribute
    {
    }

    public class MenuManager : MonoBehaviour
    {
        [Serializable]
        public class Menu
        {
            public string name;
            public GameObject menu;
        }

        public static MenuManager instance;

        public Menu[] menus;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// An index past the end throws; in ExampleScene, index 1 opens Mission Completed.
        /// </summary>
        public Menu OpenMenu(int index)
        {
            menus[index].menu.SetActive(true);
            return menus[index];
        }
    }
}
