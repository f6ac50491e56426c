/*
 * Holds the game's global state as a lazily created singleton and runs a per-level state machine.
 * The constructor spawns a persistent object whose component forwards each Unity frame to Update,
 * so the manager ticks without being a MonoBehaviour. InitializeLevel rebuilds the board, player,
 * backdrop, clouds, pool and crowd under one scenery parent, then starts the camera intro by
 * entering CameraLerpToPlayer. Update then advances the UI and audio managers every frame and,
 * while not paused, runs the per-state camera and timer logic. ChangeState does each state's entry
 * work before it records the new state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager
{
    private static GameManager instance = null;

    public static GameManager Instance
    {
        get
        {
            // The first access runs the constructor, which creates the updater object, so nothing
            // ticks until something reads Instance.
            return instance ?? (instance = new GameManager());
        }
    }

    private bool paused = false;

    public PoolScript Pool { get; set; }

    public bool Paused { get => paused; set 
        {
            // Only real changes are pushed to PauseObjScript.AllPaused, so setting the same value
            // again does nothing.
            if (paused != value)
            {
                paused = value;
                PauseObjScript.AllPaused = paused;
            }
        } }

    public int CurrentLevel { get; set; }

    public CurrentUpgrades PlayerUpgrades { get; set; }

    public GameState State { get; set; }

    public Camera MainCamera { get; set; }

    public PlayerController Player { get; set; }

    public GameObject Board { get; set; }

    /// <summary>
    /// Seconds spent in the current timed state; ChangeState zeroes it on entering
    /// CameraLerpToPlayer, Splash and Rewards.
    /// </summary>
    private float gameStateTimer;

    /// <summary>
    /// Parent of all generated scenery, so one loop can clear it and one move can place it.
    /// </summary>
    private Transform parentTransform;

    public Dictionary<string, GameObject> UIElements { get; set; }

    public int Currency { get; set; }

    public Sprite[] CrowdPeople { get; set; }

    private GameManager()
    {
        //Set up updater gameobject
        Object.DontDestroyOnLoad(new GameObject("gmUpdater", typeof(Updater)));

        //Set up upgrades
        PlayerUpgrades = new CurrentUpgrades();

        PlayerUpgrades.ApplyTraitUpgrade(UpgradeTrait.BoardLength, 1, UpgradeCategory.LevelSpecific);

        Paused = false;

        // Captured once here, so a camera that becomes Camera.main later is not picked up.
        MainCamera = Camera.main;

        parentTransform = new GameObject("IAMTHEPARENT").transform;

        //Values are gathered from Resources/Runtime/UI by name
        UIElements = Resources.LoadAll<GameObject>("Runtime/UI").ToDictionary(t => t.name);
        CrowdPeople = Resources.LoadAll<Sprite>("Art/crowd people");
    }

    public void InitializeLevel()
    {
        //Destroy current board if it exists
        if (Board != null)
            Object.Destroy(Board.gameObject);

        //Load and generate level
        Board = Object.Instantiate(Resources.Load<GameObject>("Runtime/TallBoard"));
        // Upgrade values are truncated to ints, so a length of 4.9 builds a board 4 long.
        Board.GetComponent<BoardScript>().Generate((int)PlayerUpgrades[UpgradeTrait.BoardLength], (int)PlayerUpgrades[UpgradeTrait.BoardHeight]);

        //Destroy current player if it exists
        if (Player != null)
            Object.Destroy(Player.gameObject);

        //Load and spawn player
        Player = Object.Instantiate(Resources.Load<PlayerController>("Runtime/PlayerCharacter"));
        Player.transform.position = new Vector3(-1.5f, 3f, 0f);

        //Destroy background stuff
        foreach(Transform t in parentTransform)
        {
            Object.Destroy(t.gameObject);
        }

        ChangeState(GameState.CameraLerpToPlayer);
        gameStateTimer = 0;

        var spriteDictionary = Resources.LoadAll<Sprite>("Art/LevelOneMap").ToDictionary(obj => obj.name);

        GameObject newObj = new GameObject("base", typeof(SpriteRenderer));
        newObj.transform.position = new Vector2(0, 9);
        // A missing sprite name in the LevelOneMap sheet throws KeyNotFoundException.
        newObj.GetComponent<SpriteRenderer>().sprite = spriteDictionary["base"];
        // With worldPositionStays false the position set above becomes the local offset under
        // parentTransform, so every scenery coordinate here is relative to where the parent is
        // placed at the end. Backdrop layers sit 30 units apart: 9, 39, 69, 99.
        newObj.transform.SetParent(parentTransform, false);

        newObj = new GameObject("foreground", typeof(SpriteRenderer));
        newObj.transform.position = new Vector2(0, -11.25f);
        newObj.GetComponent<SpriteRenderer>().sprite = spriteDictionary["foreground"];
        newObj.transform.SetParent(parentTransform, false);

        newObj = new GameObject("sky", typeof(SpriteRenderer));
        newObj.transform.position = new Vector2(0, 39);
        newObj.GetComponent<SpriteRenderer>().sprite = spriteDictionary["sky"];
        newObj.transform.SetParent(parentTransform, false);

        newObj = new GameObject("transition", typeof(SpriteRenderer));
        newObj.transform.position = new Vector2(0, 69);
        newObj.GetComponent<SpriteRenderer>().sprite = spriteDictionary["transition"];
        newObj.transform.SetParent(parentTransform, false);

        newObj = new GameObject("space", typeof(SpriteRenderer));
        newObj.transform.position = new Vector2(0, 99);
        newObj.GetComponent<SpriteRenderer>().sprite = spriteDictionary["space"];
        newObj.transform.SetParent(parentTransform, false);






        newObj = new GameObject("pool", typeof(SpriteRenderer));
        newObj.transform.position = new Vector2(0, -4.5f);
        newObj.GetComponent<SpriteRenderer>().sprite = spriteDictionary["pool"];
        newObj.GetComponent<SpriteRenderer>().sortingOrder = 2;
        newObj.transform.localScale = new Vector3(.93f, 1, 1);
        newObj.transform.SetParent(parentTransform, false);



        //Generate clouds
        var cloudSprites = Resources.LoadAll<Sprite>("Art/clouds");
        List<GameObject> generatedClouds = new List<GameObject>();
        float minX = -26;
        float maxX = 26;
        float minY = 24;
        float maxY = 60;
        float minSeperation = 12f;

        // Rejection sampling: 100 random candidates, each kept only if it is more than 12 units
        // from every cloud already kept, so the cloud count varies and never exceeds 100.
        for (int i = 0; i < 100; i++)
        {
            Vector2 position = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
            // Starts at infinity so the first candidate is always accepted.
            float closestCloud = Mathf.Infinity;

            foreach (GameObject cloud in generatedClouds)
            {
                // Kept clouds are compared by localPosition, which equals their sampled position
                // after SetParent, so both sides are in the same space.
                if(Vector2.Distance(position, cloud.transform.localPosition) < closestCloud)
                {
                    closestCloud = Vector2.Distance(position, cloud.transform.localPosition);
                }
            }

            if(closestCloud > minSeperation)
            {
                generatedClouds.Add(new GameObject("Cloud", typeof(SpriteRenderer)));
                generatedClouds[generatedClouds.Count - 1].GetComponent<SpriteRenderer>().sprite = Utilities.GetRandom(cloudSprites);
                generatedClouds[generatedClouds.Count - 1].transform.position = position;
                generatedClouds[generatedClouds.Count - 1].GetComponent<SpriteRenderer>().sortingOrder = 2;
                generatedClouds[generatedClouds.Count - 1].transform.SetParent(parentTransform, false);
            }
        }

        //Create Pool
        Pool = Object.Instantiate(Resources.Load<PoolScript>("Runtime/pool"));
        // CurrentLevel indexes POOL_LOCATIONS directly; x and y go to Initialize and z becomes the
        // pool's height.
        Pool.Initialize(Constants.POOL_LOCATIONS[CurrentLevel].x, Constants.POOL_LOCATIONS[CurrentLevel].y, 185f);
        Pool.transform.position = new Vector2(10.08f, Constants.POOL_LOCATIONS[CurrentLevel].z);
        Pool.transform.SetParent(parentTransform, false);


        //Generate crowd
        List<GameObject> crowdPeople = new List<GameObject>();

        // Higher popularity shrinks the gap between bystanders. If the default plus twice the
        // upgrade is 10, gaps fall between 9 and 12, giving people at -19, then about every 10
        // units until x reaches 26, roughly five in all.
        float minPersonDistance = 90f / (Constants.DEFAULT_TRAIT_VALUES[UpgradeTrait.Popularity] + PlayerUpgrades[UpgradeTrait.Popularity] * 2);
        float maxPersonDistance = 120f / (Constants.DEFAULT_TRAIT_VALUES[UpgradeTrait.Popularity] + PlayerUpgrades[UpgradeTrait.Popularity] * 2);

        for (float personX = -28 + minPersonDistance; personX < 26; personX = personX + Random.Range(minPersonDistance, maxPersonDistance))
        {
            crowdPeople.Add(new GameObject("Bystander", typeof(SpriteRenderer)));
            crowdPeople[crowdPeople.Count - 1].transform.position = new Vector2(personX, -3.5f);
            crowdPeople[crowdPeople.Count - 1].transform.SetParent(parentTransform, false);
            crowdPeople[crowdPeople.Count - 1].GetComponent<SpriteRenderer>().sprite = Utilities.GetRandom(CrowdPeople);
            crowdPeople[crowdPeople.Count - 1].GetComponent<SpriteRenderer>().sortingOrder = 1;
            // The integer overload excludes the maximum, so this yields 0 or 1 and picks the
            // facing at even odds.
            float randVal = Random.Range(0, 2);
            if(randVal == 0)
            {
                crowdPeople[crowdPeople.Count - 1].transform.localScale = new Vector3(.66f, .66f, .66f);
            }
            else
            {
                // Negative x scale mirrors the sprite so the bystander faces the other way.
                crowdPeople[crowdPeople.Count - 1].transform.localScale = new Vector3(-.66f, .66f, .66f);
            }
        }
        // Shifts all scenery by board height so it lines up with the board; 8 - Height is also the
        // camera's board view used below.
        parentTransform.position = new Vector2(0.5f, 8 - Board.GetComponent<BoardScript>().Height);
    }

    private void Update()
    {
        // UI and audio advance even while paused; only the state logic stops.
        UIManager.Instance.Update();
        AudioManager.Instance.Update();

        if(!Paused)
            GameStateUpdate();

    }

    private void GameStateUpdate()
    {
        switch (State)
        {
            case GameState.CameraLerpToPlayer:
                // Moves from the board view to 6 units above the player over two seconds, with t =
                // timer / 2; at timer 1 the camera is halfway.
                MainCamera.transform.position = Vector3.Lerp(new Vector3(0, 8 - Board.GetComponent<BoardScript>().Height, MainCamera.transform.position.z), new Vector3(0, Player.transform.position.y + 6, MainCamera.transform.position.z), gameStateTimer / 2);

                // Tested before the timer advances, so the switch happens on the frame after t
                // reaches 1.
                if (gameStateTimer / 2 >= 1)
                    ChangeState(GameState.PlayerJumpControl);

                gameStateTimer += Time.deltaTime;
                break;

            case GameState.PlayerJumpControl:

                break;

            case GameState.InAir:
                // Closes a third of the remaining gap each frame, so a 3 unit gap shrinks by 1 in
                // the next frame; the rate depends on frame rate.
                MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, new Vector3(0, Player.transform.position.y, MainCamera.transform.position.z), .33f);

                break;

            case GameState.Splash:

                // Lerps from the current position with a growing t, so the camera eases back to
                // the board view and stays there once the timer passes two seconds.
                MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, new Vector3(0, 8 - Board.GetComponent<BoardScript>().Height, MainCamera.transform.position.z), gameStateTimer / 2);
                gameStateTimer += Time.deltaTime;
                break;

            case GameState.Rewards:

                // Holds the rewards state for two seconds before opening the store.
                if (gameStateTimer / 2 >= 1)
                    ChangeState(GameState.InStore);

                gameStateTimer += Time.deltaTime;
                break;

            case GameState.InStore:

                break;
        }
    }

    /// <summary>
    /// Runs entry work for the target state first and records it last, so State still holds the old
    /// value during that work.
    /// </summary>
    public void ChangeState(GameState state)
    {
        switch (state)
        {
            case GameState.CameraLerpToPlayer:
                gameStateTimer = 0;
                // Snaps the camera low before the intro lerp begins.
                MainCamera.transform.position = new Vector3(0, -3f, MainCamera.transform.position.z);
                break;
            case GameState.PlayerJumpControl:
                UIManager.Instance.OpenJumpControlsUI();
                break;
            case GameState.InAir:
                UIManager.Instance.CloseJumpControlsUI();
                break;
            case GameState.Splash:
                gameStateTimer = 0;
                break;
            case GameState.Rewards:
                gameStateTimer = 0;
                // The crowd pays the diver, then the upgrades that last one dive end.
                Currency += (int)(Constants.DEFAULT_TRAIT_VALUES[UpgradeTrait.Popularity] + PlayerUpgrades[UpgradeTrait.Popularity]);
                // The (int) cast above truncates, so a total popularity of 12.5 pays 12.
                PlayerUpgrades.DayReset();
                break;
            case GameState.InStore:
                // Does nothing if a store is already open.
                UIManager.Instance.OpenStoreUI();
                break;
        }
        State = state;
    }

    /// <summary>
    /// Hidden MonoBehaviour that gives the plain manager class a per-frame Update; as a nested
    /// class it can call the private Update.
    /// </summary>
    private class Updater : MonoBehaviour
    {
        private void Update()
        {
            GameManager.Instance.Update();
        }
    }
}
