// Stand-in for UnityEngine.UI.RawImage (Unity UI): only its color (Graphic) is used.
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
	}
}
