using UnityEngine;

/// <summary>
/// The game's menu state: Loading while the level is being played, Loss once the plane is lost.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    public enum NGameMenuState { Loading, Loss }

    public static NGameMenu Instance;
    public NGameMenuState State;

    void Awake()
    {
        Instance = this;
        State = NGameMenuState.Loading;
        // The win stops time, and it stays stopped through LoadLevel: a level starts it again.
        Time.timeScale = 1f;
    }

    public void OnLost()
    {
        State = NGameMenuState.Loss;
    }
}
