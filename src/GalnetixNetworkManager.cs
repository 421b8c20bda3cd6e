/*
 * Watches the device's internet reachability and, while monitoring, polls it once a second and
 * raises callbacks when it differs from the last recorded state. preState is that baseline: Start
 * and Reset set it, and each reported change moves it forward. On a change the from/to callback
 * runs first, then the callback for the new state.
 */
using UnityEngine;

public class GalnetixNetworkManager : SingletonMono<GalnetixNetworkManager> {
	public static NetworkReachability testState;
    NetworkReachability preState;
	private bool isMonitoring;
    public System.Action<NetworkReachability,NetworkReachability> OnNetworkChangeFromTo;
    public System.Action OnNetworkChangeToNotReachable;
    public System.Action OnNetworkChangeToCellarNetwork;
    public System.Action OnNetworkChangeToWiFi;

    void Start() {
        Reset();
    }

    void Update() {
	
	}

    public NetworkReachability state {
        get {
            return Application.internetReachability;
        }
    }
	
	/// <summary>
	/// Maps 0 to local-area, 1 to carrier data and every other value, negatives included, to not
	/// reachable, and stores the result in the static testState.
	/// </summary>
	public static void setState(int netWorkState){
		if(netWorkState == 0)
			testState = NetworkReachability.ReachableViaLocalAreaNetwork;
		else if(netWorkState == 1)
			testState = NetworkReachability.ReachableViaCarrierDataNetwork;
		else
			testState = NetworkReachability.NotReachable;
	}

    public bool isCellarNetwork {
        get {
            return state == NetworkReachability.ReachableViaCarrierDataNetwork;
        }
    }

    public bool isWifi {
        get {
            return state == NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public bool isNotReachable {
        get {
            return state == NetworkReachability.NotReachable;
        }
    }

    public bool monitoring {
        get {
            return isMonitoring;
        }
    }

    /// <summary>
    /// Re-baselines without notifying anyone, so a change that happened before this call is never
    /// reported.
    /// </summary>
    public void Reset() {
        Debug.Log("=================ResetNetWorkManager");
        preState = Application.internetReachability;
    }

    /// <summary>
    /// The isMonitoring guard keeps repeated calls from stacking extra repeating invocations. The
    /// first check runs after one second. CheckNetwork is invoked by its name as a string, so
    /// renaming it stops polling without a compile error.
    /// </summary>
    public void StartMonitor() {
        if (!isMonitoring) {
            Debug.Log("=================StartMonitor");
            isMonitoring = true;
            InvokeRepeating("CheckNetwork", 1f, 1f);
        }
    }

    public void StopMonitor() {
        if (isMonitoring) {
            Debug.Log("=================StopMonitor");
            isMonitoring = false;
            CancelInvoke("CheckNetwork");
        }
    }

    private void CheckNetwork() {
        NetworkReachability currentState = state;

        // The baseline moves only after every callback has run. Because this is polled, a state
        // that flips and flips back within one second is never seen.
        if (currentState != preState) {
            Debug.Log("=================NetworkState Changed from " + preState + "to " + currentState);
            if(OnNetworkChangeFromTo != null){
                OnNetworkChangeFromTo(preState, currentState);
            }
            switch (currentState) {
                case NetworkReachability.NotReachable:
                    if(OnNetworkChangeToNotReachable != null){
                        OnNetworkChangeToNotReachable();
                    }
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    if(OnNetworkChangeToCellarNetwork != null){
                        OnNetworkChangeToCellarNetwork();
                    }
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    if(OnNetworkChangeToWiFi != null){
                        OnNetworkChangeToWiFi();
                    }
                    break;
                default:
                    break;
            }

            preState = currentState;
        }
    }

}
