/*
 * An empty SHLayout subclass that serves as the container ChineseBoardFactory fills with the
 * Chinese keyboard.
 */
using Android.Content;
using Android.Widget;

namespace DroidLib
{
	public class ChineseBoard : SHLayout
	{
		public ChineseBoard(Context context) : base(context)
		{
		}


	}
}
