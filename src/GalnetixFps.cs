/*
 * Singleton MonoBehaviour built on SingletonMono with no members of its own.
 */
using UnityEngine;

public class GalnetixFps : SingletonMono<GalnetixFps>
{
  
}
