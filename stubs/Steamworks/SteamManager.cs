// Stand-in for the SteamManager script that ships with Steamworks.NET: there is no Steam client, so Steam is never
// initialized.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get { return false; } }
}
