// Stand-in for UnityScript's Array (UnityScript.Lang), which no registry serves: a fixed list
// built from the items given, with only the members that the game's scripts use.
namespace UnityScript.Lang
{
	public class Array
	{
		private object[] items;

		public Array(params object[] items)
		{
			this.items = items;
		}

		public int length
		{
			get { return items.Length; }
		}

		public object this[int index]
		{
			get { return items[index]; }
		}
	}
}
