using UnityEngine;

/// <summary>
/// Analytics for the app's run: reports the start, from home or from a video launched by the
/// native side.
/// </summary>
public class UmengReport : MonoBehaviour
{
    void Start()
    {
        GalnetixReportManager.ReportStartHome(!GalnetixApp.fromThirdPartVideoOnly);
    }
}
