using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Scene singleton through SingletonMono; Start does nothing yet.
/// </summary>
public class GalnetixEventSystem : SingletonMono<GalnetixEventSystem> {
	// Use this for initialization
	void Start () {
	
	}
}
