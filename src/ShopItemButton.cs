using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item's button in the store.
/// </summary>
public class ShopItemButton : MonoBehaviour
{
    private UpgradeType type;

    public void Initialize(Sprite sprite, UpgradeType type)
    {
        GetComponent<Image>().sprite = sprite;
        this.type = type;
    }

    /// <summary>
    /// Opens this item in the store's info panel.
    /// </summary>
    public void OnClick()
    {
        UIManager.Instance.Store.DisplayInfoPanel(type);
    }
}
