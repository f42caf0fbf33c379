/*
 * Shows one course as a scrolling page titled with its name: snippet, price and description
 * labels, a closed-enrolment label when the course is closed, and an enrol toolbar item only when
 * it has a link.
 */
using System;
using Xamarin.Forms;

namespace Bradevex
{
    public class CorsoPage : ContentPage
    {
        public CorsoPage(Corso corso)
        {
            var dettagli = new StackLayout
            {
                Padding = 10,
                Children =
                {
                    new Label { Text = corso.Snippet },
                    new Label { Text = corso.Prezzo },
                    new Label { Text = corso.Descrizione }
                }
            };

            if (corso.Chiuso)
            {
                dettagli.Children.Add(new Label { Text = "Iscrizioni chiuse" });
            }

            Content = new ScrollView { Content = dettagli };

            Title = corso.Titolo;

            if (!string.IsNullOrEmpty(corso.Link))
            {
                // The lambda reads corso.Link only when tapped, and Device.OpenUri hands the
                // address to the platform services.
                ToolbarItems.Add(new ToolbarItem("Iscriviti", null, () => Device.OpenUri(new Uri(corso.Link))));
            }
        }
    }
}
