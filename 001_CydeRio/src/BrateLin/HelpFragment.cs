/*
 * Shows one full-screen help image. SetString stores a drawable resource id as text; OnCreateView
 * parses it with Convert.ToInt32 and loads it into the background ImageView with Picasso, so
 * SetString must be called before the view is created.
 */
using System;
using System.Net.Http;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using CydeRio.Core;
using Square.Picasso;

namespace BrateLin
{
    // Fragment
   public class HelpFragment : global::Android.Support.V4.App.Fragment, IStringFragment
    {
        protected Android.Views.View mView;
        protected string mContent;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            mView = inflater.Inflate(Resource.Layout.help_view, container, false);
            // Convert.ToInt32 returns 0 for null and throws FormatException for text that is not a
            // number.
            Picasso.With(MainActivity.INSTANCE.BaseContext).Load(Convert.ToInt32(mContent)).Fit().CenterInside().Into(mView.FindViewById<ImageView>(Resource.Id.imageBackground));
            return mView;
        }

        public void SetString(string aResource, int aPosition)
        {
            mContent = aResource;
        }
    }
}
