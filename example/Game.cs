// Does the Unity engine's part for the game's scripts on the stand-in (stubs/UnityEngine): Unity's prefab and
// scene files are not written, so the prefabs and scenes are built here in code and registered by their names.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public const float FrameTime = 0.02f;

    /// <summary>Registers every prefab under its Resources path and both scenes.</summary>
    public static void Register()
    {
        Resources.Register("Runtime/TallBoard", TallBoard());
        Resources.Register("Runtime/PlayerCharacter", PlayerCharacter());
        Resources.Register("Runtime/pool", GameObject.Asset("pool", typeof(MeshFilter), typeof(PoolScript)));
        Resources.Register("Runtime/UI/JumpControlsUI", GameObject.Asset("JumpControlsUI", typeof(Canvas), typeof(JumpControlsUI)));
        Resources.Register("Runtime/UI/ShopUI", ShopUI());
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("MainGame", MainGame);
    }

    public static void MainMenu()
    {
        new GameObject("MainMenu", typeof(MainMenuScript));
    }

    public static void MainGame()
    {
        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        new GameObject("MainGame", typeof(DELETEME), typeof(MainGameScript));
        // Under the pool: the trigger that ends the round.
        new GameObject("PlayerMissed", typeof(Collider2D), typeof(PlayerMissedScript)).transform.position = new Vector2(10.08f, -12);
    }

    /// <summary>A long board whose tip is at its origin; Generate lays the extenders left of the tip and under the base.</summary>
    public static GameObject TallBoard()
    {
        GameObject board = GameObject.Asset("TallBoard", typeof(LongBoardScript));
        LongBoardScript script = board.GetComponent<LongBoardScript>();
        script.BoardTip = Part("Tip", board, new Vector2(0, 0));
        script.BoardTipObject = Segment("TipObject", board, new Vector2(-0.5f, 0), 100, 20);
        script.BoardTipExtension = Part("TipExtension", board, new Vector2(-1, 0));
        script.BoardLengthBase = Segment("LengthBase", board, new Vector2(-2, 0), 100, 20);
        script.BoardHeightBase = Part("HeightBase", board, new Vector2(-2.5f, -1));
        script.BoardHeightFoundation = Part("Foundation", board, new Vector2(-2.5f, -1));
        script.BoardLengthExtenderPrefab = Segment("LengthExtender", null, new Vector2(), 100, 20);
        script.BoardHeightExtenderPrefab = Segment("HeightExtender", null, new Vector2(), 40, 100);
        return board;
    }

    public static GameObject PlayerCharacter()
    {
        GameObject diver = GameObject.Asset("PlayerCharacter", typeof(Rigidbody2D), typeof(PlayerController));
        diver.GetComponent<Rigidbody2D>().isKinematic = true;
        diver.GetComponent<Rigidbody2D>().mass = 2000;
        GameObject feet = Part("Feet", diver, new Vector2(0, -0.5f), typeof(Collider2D));
        Serialize(diver.GetComponent<PlayerController>(), "feetCollider", feet.GetComponent<Collider2D>());
        return diver;
    }

    public static GameObject ShopUI()
    {
        GameObject shop = GameObject.Asset("ShopUI", typeof(Canvas), typeof(StoreUI));
        StoreUI store = shop.GetComponent<StoreUI>();
        Serialize(store, "inventoryHolder", Part("Inventory", shop, new Vector2()));
        Serialize(store, "storeButtonPrefab", GameObject.Asset("ItemButton", typeof(Image), typeof(ShopItemButton)));
        GameObject panel = Part("InfoPanel", shop, new Vector2());
        panel.SetActive(false);
        Serialize(store, "infoPanel", panel);
        Serialize(store, "infoSprite", Part("InfoSprite", panel, new Vector2(), typeof(Image)).GetComponent<Image>());
        foreach (string field in new[] { "title", "upgradeSubText", "description" })
            Serialize(store, field, Part(field, panel, new Vector2(), typeof(Text)).GetComponent<Text>());
        foreach (string field in new[] { "currencyText", "secondaryCurrencyText" })
            Serialize(store, field, Part(field, shop, new Vector2(), typeof(Text)).GetComponent<Text>());
        return shop;
    }

    /// <summary>A prefab part at a local position under its parent.</summary>
    public static GameObject Part(string name, GameObject parent, Vector2 position, params Type[] components)
    {
        GameObject part = GameObject.Asset(name, components);
        if (parent != null)
            part.transform.SetParent(parent.transform, false);
        part.transform.localPosition = position;
        return part;
    }

    /// <summary>
    /// A board segment with a sprite of that size in pixels and the body and joints that Generate sets. The body is
    /// kinematic, as the stand-in solves no joints.
    /// </summary>
    public static GameObject Segment(string name, GameObject parent, Vector2 position, int width, int height)
    {
        GameObject segment = Part(name, parent, position, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(HingeJoint2D));
        segment.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name, texture = new Texture2D(width, height) };
        segment.GetComponent<Rigidbody2D>().isKinematic = true;
        segment.GetComponent<SpringJoint2D>().frequency = 2;
        return segment;
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's loader does.</summary>
    public static void Serialize(Component target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>The live components of that type, in the order their objects entered the scene.</summary>
    public static T[] FindAll<T>() where T : Component
    {
        return EngineHost.Live.Select(o => o.GetComponent<T>()).Where(c => c).ToArray();
    }

    /// <summary>The first live component of that type.</summary>
    public static T Find<T>() where T : Component
    {
        return FindAll<T>().FirstOrDefault();
    }

    /// <summary>The first live object of that name.</summary>
    public static GameObject Named(string name)
    {
        return EngineHost.Live.FirstOrDefault(o => o.name == name);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineHost.Frame(FrameTime);
    }
}
