using UnityEngine;
using Steamworks;

/// <summary>
/// Starts Steam when the game starts, runs its callbacks every frame and shuts it down when it
/// goes; it lives across scene loads, and a second copy removes itself.
/// </summary>
public class SteamManager : MonoBehaviour
{
    private static SteamManager s_instance;
    private bool m_bInitialized;

    /// <summary>
    /// True once SteamAPI.Init has succeeded, until the manager is destroyed.
    /// </summary>
    public static bool Initialized
    {
        get { return s_instance != null && s_instance.m_bInitialized; }
    }

    private void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);

        m_bInitialized = SteamAPI.Init();
        if (!m_bInitialized)
        {
            Debug.LogWarning("SteamAPI.Init() failed.");
        }
    }

    private void Update()
    {
        if (!m_bInitialized)
            return;

        SteamAPI.RunCallbacks();
    }

    private void OnDestroy()
    {
        if (s_instance != this)
            return;

        s_instance = null;
        if (m_bInitialized)
        {
            SteamAPI.Shutdown();
        }
    }
}
