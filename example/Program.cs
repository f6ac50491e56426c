// Plays one round of the game on the stand-in, as a player would, and prints what the player sees and hears.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static GameState? shownState;

    public static void Main()
    {
        UnityEngine.Random.InitState(1);
        Game.Register();

        Console.WriteLine("== Main menu");
        SceneManager.LoadScene("MainMenu");
        Game.Frames(2);
        Console.WriteLine("> Start");
        Game.Find<MainMenuScript>().StartGame();
        Game.Frames(1);

        BoardScript board = GameManager.Instance.Board.GetComponent<BoardScript>();
        Console.WriteLine("Board Length " + board.Length + ", Height " + board.Height + "; " + Count("Cloud") + " clouds, " + Count("Bystander") + " bystanders");
        FramesUntil(() => UIManager.Instance.Jump);

        PlayerController diver = GameManager.Instance.Player;
        Console.WriteLine("> Jump");
        UIManager.Instance.Jump.Jump();
        for (int i = 0; i < 3; i++)
        {
            diver.gameObject.SendMessage("OnCollisionStay2D", new Collision2D());
            UIManager.Instance.Jump.Jump();
            Console.WriteLine("> Jump on the board: power level " + UIManager.Instance.Jump.PowerLevel);
            Game.Frames(10);
            diver.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
            Console.WriteLine("Diver leaves the board at " + diver.RBody.velocity);
            ShowState();
        }

        Game.Frames(25);
        Console.WriteLine("> Click to the right");
        Input.PressMouseButton(0, new Vector3(Screen.width, Screen.height / 2f, 0));
        Game.Frames(25);
        Console.WriteLine("Diver at " + diver.transform.position + ", velocity " + diver.RBody.velocity);

        float fullLevel = WaterLevel();
        diver.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        ShowState();
        Console.WriteLine("Pool water level " + fullLevel + " -> " + WaterLevel());
        Game.Find<PlayerMissedScript>().gameObject.SendMessage("OnTriggerEnter2D", null);
        ShowState();
        FramesUntil(() => Game.Find<ShopItemButton>());

        Console.WriteLine("Store items: " + string.Join(", ", Game.FindAll<ShopItemButton>().Select(b => b.GetComponent<Image>().sprite.name)));
        Console.WriteLine("Money " + Label("currencyText") + " / " + Label("secondaryCurrencyText"));
        Buy(UpgradeType.Celery);
        Buy(UpgradeType.DivingBoardLength);
        Console.WriteLine("> Close");
        UIManager.Instance.Store.CloseInfoPanel();
        Console.WriteLine("> Done");
        UIManager.Instance.Store.FinishUsingShop();
        ShowState();
        Game.Frames(5);
        board = GameManager.Instance.Board.GetComponent<BoardScript>();
        Console.WriteLine("Next dive: board Length " + board.Length + ", Height " + board.Height + "; camera at " + GameManager.Instance.MainCamera.transform.position);
    }

    static void Buy(UpgradeType item)
    {
        Console.WriteLine("> " + item);
        Game.FindAll<ShopItemButton>().First(b => b.GetComponent<Image>().sprite.name == item.ToString()).OnClick();
        Console.WriteLine("Info panel: [" + Label("InfoSprite") + "] " + Label("title") + " | " + Label("upgradeSubText") + " | " + Label("description"));
        int money = GameManager.Instance.Currency;
        Console.WriteLine("> Buy");
        UIManager.Instance.Store.PurchaseUpgrade();
        Console.WriteLine((GameManager.Instance.Currency < money ? "Bought" : "Not enough money for") + " " + item + "; money " + Label("currencyText") + " / " + Label("secondaryCurrencyText")
            + "; board length " + GameManager.Instance.PlayerUpgrades[UpgradeTrait.BoardLength] + ", agility " + GameManager.Instance.PlayerUpgrades[UpgradeTrait.Agility]);
    }

    static string Label(string name)
    {
        GameObject label = Game.Named(name);
        return label.GetComponent<Text>() ? label.GetComponent<Text>().text : label.GetComponent<Image>().sprite.name;
    }

    static int Count(string name)
    {
        return EngineHost.Live.Count(o => o.name == name);
    }

    static float WaterLevel()
    {
        return GameManager.Instance.Pool.GetComponent<MeshFilter>().mesh.vertices.Max(v => v.y);
    }

    // Runs frames, printing each state change, until the condition holds.
    static void FramesUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Game.Frames(1);
            ShowState();
        }
    }

    static void ShowState()
    {
        if (GameManager.Instance.State != shownState)
            Console.WriteLine("State: " + (shownState = GameManager.Instance.State));
    }
}
