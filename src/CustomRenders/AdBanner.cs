/*
 * Defines a Xamarin.Forms view that carries a selectable banner size and paints itself
 * green-yellow when constructed.
 */
using Xamarin.Forms;

namespace NumerosDeLaSuerteNS.CustomRenders
{
    public class AdBanner : View
    {
        public Sizes Size { get; set; }

        public AdBanner()

        {

            this.BackgroundColor = Color.GreenYellow;

        }

        public enum Sizes { Standardbanner, LargeBanner, MediumRectangle, FullBanner, Leaderboard, SmartBannerPortrait };
    }

}
