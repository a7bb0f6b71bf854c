/*
 * Declares an empty Xamarin.Forms view type that adds no properties or behavior of its own.
 */
using Xamarin.Forms;

namespace NumerosDeLaSuerteNS.Controls
{
    public class AdView : View
    {
    }

}
