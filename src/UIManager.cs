/*
 * Lazily created singleton that the game manager ticks each frame. It maps every UpgradeType to
 * the sprite whose name matches the enum name, and it opens and closes the jump-controls and store
 * canvases from prefabs held in GameManager.UIElements, pointing each canvas at the main camera.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager
{
    private static UIManager instance = null;

    public Dictionary<UpgradeType, Sprite> UpgradeSprites { get; set; }

    public static UIManager Instance
    {
        get
        {
            return instance ?? (instance = new UIManager());
        }
    }

    public StoreUI Store { get; set; }

    public JumpControlsUI Jump { get; set; }

    private UIManager()
    {
        UpgradeSprites = new Dictionary<UpgradeType, Sprite>();

        var sprites = Resources.LoadAll<Sprite>("Art/shops/food items/");

        foreach(UpgradeType type in System.Enum.GetValues(typeof(UpgradeType)))
        {
            // First throws if any enum value has no sprite of the same name.
            UpgradeSprites.Add(type, sprites.First(t => t.name == type.ToString()));
        }
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.G))
        {
            // Opens the store unless one is already open.
            OpenStoreUI();
        }
    }

    public void OpenJumpControlsUI()
    {
        // No open check here: a second call creates another copy and Jump refers only to the
        // newest one.
        Jump = Object.Instantiate(GameManager.Instance.UIElements["JumpControlsUI"]).GetComponent<JumpControlsUI>();
        Jump.GetComponent<Canvas>().worldCamera = GameManager.Instance.MainCamera;
    }

    public void CloseJumpControlsUI()
    {
        // Jump must have been opened first.
        Object.Destroy(Jump.gameObject);
    }

    public void OpenStoreUI()
    {
        // Unity's bool conversion treats a destroyed store as absent, so the store can reopen
        // after CloseStoreUI.
        if (Store) return;
        Store = Object.Instantiate(GameManager.Instance.UIElements["ShopUI"]).GetComponent<StoreUI>();
        Store.GetComponent<Canvas>().worldCamera = GameManager.Instance.MainCamera;
    }

    public void CloseStoreUI()
    {
        Object.Destroy(Store.gameObject);
    }
}
