/*
 * Declares an activity that adds nothing to HelpPanel: its only constructor calls the base
 * parameterless constructor, so all behaviour comes from HelpPanel.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Android.OS;

using CydeRio.Core;
using CydeRio.UI;

using CydeRio;

namespace CydeRio.UI.CoreV5
{
    [ActivityAttribute(Label = "Wake Up!")]
    public class CustomHelpPanel : HelpPanel
    {




        public CustomHelpPanel() : base()
        {

        }






    }
}
