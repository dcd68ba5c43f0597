using UnityEngine;

/// <summary>
/// 启动: the first scene's component. It loads the save, adds the game's services to its own
/// object, loads the tables, then opens the start screen, with the daily sign-in over it until
/// today is signed.
/// </summary>
public class GameLaunch : MonoBehaviour
{
    void Start()
    {
        Player.Init();
        gameObject.AddComponent<SoundControl>().Init();
        gameObject.AddComponent<DicCheck>();
        gameObject.AddComponent<LevelManager>();
        gameObject.AddComponent<TELMEFEN>();
        gameObject.AddComponent<PurchaseManager>();
        TemplateManager.Init(() =>
        {
            UIManager.CreatePanel<StartPanel>();
            if (!Player.main.CheckTodaySignInState())
            {
                UIManager.CreatePanel<SignInPanel>();
            }
        });
    }
}
