using UnityEngine;

/// <summary>
/// The way back to the Android host app after a third-party-only launch: leaving VR ends this app,
/// which returns the user to the host.
/// </summary>
public class GalnetixPlugin
{
    public static readonly GalnetixPlugin Instance = new GalnetixPlugin();

    public void GoBack(string message)
    {
        Debug.Log("GalnetixPlugin.GoBack " + message);
        Application.Quit();
    }
}
