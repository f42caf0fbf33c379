/*
 * Builds the menu page: a grouped list of two titled groups, each entry pairing a title with a
 * page type.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Bradevex
{
    public class MenuPage : ContentPage
    {
        public ListView ListView;
        public MenuItem firstMenu = new MenuItem("In evidenza", typeof(InEvidenzaPage));

        public MenuPage()
        {
            Title = "Menu";

            // Row order matters here: the console host numbers rows across both groups from 1, so
            // Corsi is 3, and the tests open pages by those numbers.
            ListView = new ListView
            {
                IsGroupingEnabled = true,
                GroupDisplayBinding = new Binding("Title"),
                ItemTemplate = new DataTemplate(typeof(TextCell)),
                ItemsSource = new List<MenuGroup>
                {
                    new MenuGroup("Articoli")
                    {
                        firstMenu,
                        new MenuItem("Sfida del mese", typeof(SfidaDelMesePage))
                    },
                    new MenuGroup("Il club")
                    {
                        new MenuItem("Corsi", typeof(CorsiPage)),
                        new MenuItem("Trainers", typeof(ListaTrainersPage)),
                        new MenuItem("Training Centers", typeof(MapPage)),
                        new MenuItem("Galleria Fotografica", typeof(GalleriaPage))
                    }
                }
            };
            // Binds each cell the template creates to the item's Title; without it rows show no
            // text, while headers take theirs from GroupDisplayBinding.
            ListView.ItemTemplate.SetBinding(TextCell.TextProperty, "Title");

            Content = ListView;
        }
    }
}
