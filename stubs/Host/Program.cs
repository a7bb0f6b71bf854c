// The example host: does the phone's part (Forms.Init, then the App), and prints each tab's title and texts.
using System;
using System.Collections;
using NumerosDeLaSuerteNS;
using Xamarin.Forms;

Forms.Init();
var app = new App();
foreach (var tab in ((TabbedPage)app.MainPage).Children)
{
    Console.WriteLine("== " + tab.Title);
    foreach (var element in tab.Descendants())
    {
        if (element is Label label && label.IsVisible)
            Console.WriteLine(label.Text);
        else if (element is Picker picker)
            Console.WriteLine("[" + picker.SelectedItem + "]");
        else if (element is ListView list)
            foreach (var item in (IEnumerable)list.ItemsSource)
                Console.WriteLine(item);
    }
}
