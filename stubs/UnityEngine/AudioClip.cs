// Stand-in for UnityEngine.AudioClip (Unity engine): a named placeholder, no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
