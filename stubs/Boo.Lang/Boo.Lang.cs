// Stand-in for the part of Boo's runtime (Boo.Lang) that Unity ships and the scripts use; NuGet does not serve it.
namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable
	{
	}

	public class List<T> : System.Collections.Generic.List<T>
	{
		// Sorts in place and returns the list.
		public new List<T> Sort()
		{
			base.Sort();
			return this;
		}
	}
}
