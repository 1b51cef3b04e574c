// Stand-in for UnityEngine.MonoBehaviour (the Unity engine is not rebuilt here).
// Unity would call Start() once and Update() every frame; the host loop (Host.cs) does it instead.
namespace UnityEngine
{
	public class MonoBehaviour
	{
	}
}
