using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// NavigationManager is a singleton and would live between scene, helps in switching scene
/// </summary>
public class NavigationManager : MonoBehaviour
{
    //Static singleton property
    public static NavigationManager instance
    {
        // Lazy lookup used before Awake. It requires a NavigationManager in the loaded scene.
        get
        {
            //If _instance hasn't been set yet, we grab it from the scene!
            //This will only happen the first time this reference is used.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<NavigationManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    private static NavigationManager _instance;
    //Flag to toggle to show debug-logs in the console 
    public bool ShowDebugLogs;

    // Navigation Stack is a collection of GameScene enum 
    public Stack navigationStack;
    public GameScene launchScene;

    // ---- References of Game Scenes ---- //
    public GameObject GDPR;
    public GameObject mainMenu;    
    public GameObject map;
    public GameObject customization;
    public GameObject loading;    

    //Running scene object
    private GameObject runningScene;

    Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();


	/// <summary>
	/// initializing navigation manager
	/// </summary>
    void Awake()
    {
		Debug.Log ("Awake Called");
        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
			_instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }
    void Update()
    {

    }
	/// <summary>
	/// The stack is created here, so ReplaceScene called before this Start would hit a null stack.
	/// </summary>
	void Start() {
		runningScene = null;
        navigationStack = new Stack();
        SetGameScene(launchScene);
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    /// <summary>
    /// setting the current scene
    /// </summary>
    /// <param name="scene"></param>
    void SetGameScene(GameScene scene)
    {
        // Only one scene object exists at a time. The previous one is destroyed before the next is
        // built.
        if (runningScene != null)
            Destroy(runningScene);

        switch (scene)
        {
            case GameScene.GDPR:
                runningScene = GetGameSceneInstance(GDPR);
                break;
            case GameScene.MAINMENU:
                runningScene = GetGameSceneInstance(mainMenu);
                break;
            case GameScene.MAP:
                runningScene = GetGameSceneInstance(map);
                break;
            case GameScene.CUSTOMIZATION:
                runningScene = GetGameSceneInstance(customization);
                break;
            case GameScene.LOADING:
                runningScene = GetGameSceneInstance(loading);
                break;
        }
        // Every switch pushes, including ReplaceScene, so the back handling below must pop or
        // clear to keep the stack from growing.
        navigationStack.Push(scene);
        runningScene.SetActive(true);

    }
    GameObject GetGameSceneInstance(GameObject prefab)
    {
        GameObject obj = (GameObject)Instantiate(prefab);
        obj.name = prefab.name;
        // The prefab root must carry a Canvas. Camera.main is read at creation, because the main
        // camera changes with each loaded scene.
        obj.GetComponent<Canvas>().worldCamera = Camera.main;
        return obj;
    }
    public void ReplaceScene(GameScene scene)
    {
        SetGameScene(scene);
    }
    public void ReplaceSceneWithClear(GameScene scene)
    {
        // Clearing first leaves the new scene as the only stack entry.
        navigationStack.Clear();
        SetGameScene(scene);
    }
    /// <summary>
    /// when back key pressed
    /// </summary>
    void OnBackKeyPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!GameManager.instance.isGamePaused)
            {
                // Back is ignored while the game is paused. Peek needs a non-empty stack,
                // otherwise it throws InvalidOperationException.
                GameScene scene = (GameScene)navigationStack.Peek();

                switch (scene)
                {
                    case GameScene.MAINMENU:
                        break;
                    case GameScene.MAP:
                        navigationStack.Clear();
                        ReplaceScene(GameScene.MAINMENU);
                        break;
                    case GameScene.CUSTOMIZATION:
                        // Pops Customization's own entry; ReplaceScene then pushes MAP again.
                        navigationStack.Pop();
                        ReplaceScene(GameScene.MAP);

                        break;
                    case GameScene.LOADING:
                        break;
                }
            }
            
        }

    }

    
}
