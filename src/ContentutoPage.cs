/*
 * Shows one Articolo as a styled HTML page. When the article has a comment URL, it adds a toolbar
 * button that pushes a second page loading that URL in a WebView, with its own reload button.
 */
using Xamarin.Forms;

namespace Bradevex
{
    public class ContentutoPage : ContentPage
    {
        public ContentutoPage(Articolo articolo)
        {
            Content = new ArticoloWebView
            {
                Source = new HtmlWebViewSource {Html = articolo.BeautifiedContent}
            };

            Title = "Articolo";

            // DisqusUrl is null when comment_status is "closed", so the Commenta button appears
            // only for articles still open to comments.
            if (articolo.DisqusUrl != null)
            {
                ToolbarItems.Add(new ToolbarItem("Commenta", null, () =>
                {
                    var commentiPage = new ContentPage
                    {
                        Content = new WebView
                        {
                            Source = articolo.DisqusUrl,
                            Margin = 10
                        },
                        BackgroundColor = Color.White,
                        Title = "Commenti"
                    };

                    // Assigning the URL again builds a new source, which makes the WebView load
                    // the comments anew.
                    commentiPage.ToolbarItems.Add(new ToolbarItem("↺", null, () => 
                    {
                        (commentiPage.Content as WebView).Source = articolo.DisqusUrl;
                    }));

                    Navigation.PushAsync(commentiPage);
                }));
            }
        }
    }
}
