// Stand-in for UnityEngine.Material (Unity engine): keeps a colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}

		public Color color { get; set; } = Color.white;
	}
}
