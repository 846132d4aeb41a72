/*
 * Swaps menus: MenuChange hides CurrentMenu, then activates NextMenu.
 */
using UnityEngine;

public class MenuChanger : MonoBehaviour
{
    public GameObject CurrentMenu;
    public GameObject NextMenu;

    public void MenuChange()
    {
        CurrentMenu.SetActive(false);
        NextMenu.SetActive(true);
    }

}
