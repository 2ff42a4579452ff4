/*
 * A plain data holder with a public string ip and two integer fields.
 */
namespace Eel.UGUI
{
	public class config
	{
		public string ip;
		public int t;
		public int k;
	}
}
