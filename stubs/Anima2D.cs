// Stand-in for Anima2D's SpriteMeshInstance: only the sorting order that the game's scripts scale.
namespace Anima2D
{
	public class SpriteMeshInstance : UnityEngine.Component
	{
		public int sortingOrder;
	}
}
