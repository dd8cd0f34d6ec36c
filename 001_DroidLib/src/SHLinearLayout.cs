/*
 * A LinearLayout subclass with static helpers that build weighted child LayoutParams. Each helper
 * sets the weighted dimension to zero and the margins to zero.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using FenroRa;
using Xamarin.Controls;
using Android.Content.PM;

namespace DroidLib
{
	public class SHLinearLayout : LinearLayout
	{
		

		public SHLinearLayout(Android.Content.Context context) : base(context)
		{
			this.init(context);
		}

		private async void init(Android.Content.Context context)
		{
		}

		public SHLinearLayout(IntPtr p, Android.Runtime.JniHandleOwnership tran) : base(p, tran)
		{

		}



		/// <summary>
		/// The height is forced to 0 so that, in a vertical LinearLayout, a child's height comes
		/// only from its weight. For example, weights 4 and 1 give 80% and 20% of the height.
		/// </summary>
		public static LinearLayout.LayoutParams getHeightLayoutParam(float weight)
		{
			LinearLayout.LayoutParams parament = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, weight);
			parament.Height = 0;
			parament.SetMargins(0, 0, 0, 0);
			return parament;
		}

		/// <summary>
		/// This is the horizontal counterpart: the width is 0 and the height fills the parent, so
		/// weights 1 and 3 split the width into 25% and 75%.
		/// </summary>
		public static LinearLayout.LayoutParams getWidthLayoutParam(float weight)
		{
			LinearLayout.LayoutParams parament = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, weight);
			parament.Width = 0;
			parament.SetMargins(0, 0, 0, 0);
			return parament;
		}


	}
}
